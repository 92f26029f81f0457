// Stand-in for the Unity engine (Unity 4 API as the game calls it): Ray.
namespace UnityEngine {
	public struct Ray {
		Vector3 mOrigin;
		Vector3 mDirection;

		public Ray(Vector3 origin, Vector3 direction) { mOrigin = origin; mDirection = direction.normalized; }

		public Vector3 origin { get { return mOrigin; } }
		public Vector3 direction { get { return mDirection; } }
	}
}

/*
 * A marker component; MapChunkEditor.ClearMap destroys every object carrying it.
 */
using UnityEngine;

public class MapPre : MonoBehaviour {
}

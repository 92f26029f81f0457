// Stand-in for the NGUI UI library: UIFont, a bitmap font asset; nothing is printed in the stand-in.
using UnityEngine;

public class UIFont : MonoBehaviour {
}

// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): a component that holds its text; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

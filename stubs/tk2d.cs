// Stand-ins for the 2D Toolkit (tk2d) sprite, text mesh, button and scrollable area. Nothing is drawn:
// they keep what the game sets for the host to read. The host clicks a button by sending its message
// to its target, as the button would.
using System.Linq;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	/// <summary>The sprite last set.</summary>
	public string spriteName;

	public void SetSprite(string name) => spriteName = name;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;

	/// <summary>The text as last committed to the mesh.</summary>
	public string shownText;

	public void Commit() => shownText = text;
}

public class tk2dButton : MonoBehaviour
{
	public Camera viewCamera;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength;
	public GameObject contentContainer;

	/// <summary>The vertical extent of the active objects under the content container.</summary>
	public float MeasureContentLength()
	{
		float[] heights = contentContainer.GetComponentsInChildren<Transform>()
			.Where(t => t.gameObject != contentContainer && t.gameObject.activeInHierarchy)
			.Select(t => t.position.y).ToArray();
		return heights.Length == 0 ? 0 : heights.Max() - heights.Min();
	}
}

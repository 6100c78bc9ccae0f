// Stand-in for 2D Toolkit (tk2d): the text mesh, the UI button item and the text input, keeping their values.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "", SendMessageOnUpMethodName = "", SendMessageOnClickMethodName = "";
	/// <summary>Host: a tap on the button: down, up and click are sent to the target with this item.</summary>
	public void Press()
	{
		if (sendMessageTarget == null) return;
		foreach (string m in new[] { SendMessageOnDownMethodName, SendMessageOnUpMethodName, SendMessageOnClickMethodName })
			if (!string.IsNullOrEmpty(m)) sendMessageTarget.SendMessage(m, this, SendMessageOptions.DontRequireReceiver);
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	public string Text = "";
	public bool IsFocus;
	public GameObject cursor;
}

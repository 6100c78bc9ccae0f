// Stand-in for the DialogManager plugin (native alert dialogs): it holds the open dialog until the
// host answers it (Answer), then calls the script back with the answer.
using System;
using UnityEngine;

public class DialogManager
{
	public class Dialog { public string title, message; public bool select; public Action<bool> callback; }
	static DialogManager instance;
	public static DialogManager Instance { get { if (instance == null) instance = new DialogManager(); return instance; } }
	/// <summary>The dialog on screen, or null.</summary>
	public Dialog open;
	public string accept = "OK", cancel = "Cancel", close = "Close";
	static DialogManager() { Host.Resets += () => instance = null; }

	void Show(string title, string message, Action<bool> callback, bool select)
	{
		open = new Dialog { title = title, message = message, callback = callback, select = select };
		Debug.Log("dialog: " + title + ": " + message);
	}
	public void ShowSubmitDialog(string title, string message, Action<bool> callback) { Show(title, message, callback, false); }
	public void ShowSelectDialog(string title, string message, Action<bool> callback) { Show(title, message, callback, true); }
	public void SetLabel(string accept, string cancel, string close) { this.accept = accept; this.cancel = cancel; this.close = close; }

	/// <summary>Host: answers the open dialog (true: accept).</summary>
	public void Answer(bool result)
	{
		Dialog d = open;
		open = null;
		if (d != null && d.callback != null) d.callback(result);
	}
}

// Stands in for the web-view plug-in's WebViewObject: no browser; it keeps the page, margins and visibility it is given and prints what a player would see.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	public string Url { get; private set; }
	public (int left, int top, int right, int bottom) Margins { get; private set; }
	public bool Visible { get; private set; }

	// No page runs here, so nothing calls the game back.
	public void Init(Callback cb) {}

	public void LoadURLWithData(string url)
	{
		Url = url;
		StandIn.Engine.Print("[webview] load " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom) { Margins = (left, top, right, bottom); }

	public void SetVisibility(bool v)
	{
		Visible = v;
		StandIn.Engine.Print(v ? "[webview] shown" : "[webview] hidden");
	}
}

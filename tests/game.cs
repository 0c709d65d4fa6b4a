// The game as the player starts it: the scene, talkToServer pointed at a server stand-in on a free loopback
// port with pages from data/, clicks through Button.onClick and frames through the loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class game : IDisposable
{
	public readonly server server = new server();
	public readonly System.IO.StringWriter log = new System.IO.StringWriter();
	public readonly int port;

	public game(string first = "index.php")
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.start(port, Path.Combine(AppContext.BaseDirectory, "data"));
		Debug.output = log;
		scene.build("http://127.0.0.1:" + port + "/", first);
		Engine.settle();
	}

	public void Dispose()
	{
		server.stop();
	}

	public layoutManager layout { get { return vault.data.watcherObject.GetComponent<layoutManager>(); } }

	// the content frames on screen, top first
	public List<GameObject> frames
	{
		get
		{
			Transform canvas = layout.defaultCanvas.transform;
			return Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).gameObject)
				.Where(g => g.activeSelf && g && g.GetComponent<directorTopBar>() == null).OrderBy(g => -g.transform.position.y).ToList();
		}
	}

	public T frame<T>(int index) where T : class { return frames[index].GetComponent<T>(); }

	// the frames that carry a T, top first
	public List<T> all<T>() where T : class { return frames.Select(f => f.GetComponent<T>()).Where(t => t != null).ToList(); }

	public void click(GameObject button)
	{
		Assert.True(button.activeInHierarchy && button.GetComponent<Button>().enabled, button.name + " cannot be clicked");
		button.GetComponent<Button>().onClick.Invoke();
		Engine.settle();
	}

	// what a link sends, as a button's talkToServer does it
	public void go(string url)
	{
		vault.data.watcherObject.GetComponent<talkToServer>().downloadUrl(url);
		Engine.settle();
	}

	// the link that the server saw last
	public string sent { get { lock (server.requests) return server.requests.Last(); } }

	public static string text(GameObject go)
	{
		string tmp = go.GetComponent<TextMeshProUGUI>()?.text;
		return string.IsNullOrEmpty(tmp) && go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : tmp;
	}
	public static T child<T>(GameObject go) where T : class { return go.GetComponentsInChildren<T>().First(); }
	public static string sprite(GameObject go) { return go.GetComponent<Image>().overrideSprite.name; }
}

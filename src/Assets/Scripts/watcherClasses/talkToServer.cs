/*
 * Fetches a page from the server and passes the decoded answer on to layout. Any instance may ask
 * for a page, but the coroutine always runs on the watcher object's component, so that object's
 * server prefix and layoutManager are used; only the watcher loads firstPage in Start. Each reply
 * replaces act.Map, copies its UI settings into vault.data, and then goes to startBattle when
 * reqType is 2, otherwise to startLoading. The loading indicator is switched on for every request
 * but hidden here only on failure or for a battle.
 */
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace watcherClasses
{
	// on the watcher and on every button: sends a link to the server and lays out the answer
	public class talkToServer : MonoBehaviour
	{
		public string server = string.Empty; // the server's address, a setting
		public string firstPage = "index.php";

		void Start()
		{
			if(gameObject==vault.data.watcherObject)
			{
				downloadUrl(firstPage);
			}
		}
		public void downloadUrl(string url, string type = "1", string extra = "")
		{
			request(url, false);
		}
		public void launch(string url)
		{
			request(url, true);
		}
		private void request(string url, bool toTop)
		{
			vault.data.loadingIndicator.SetActive(true);
			talkToServer watcher = vault.data.watcherObject.GetComponent<talkToServer>();
			watcher.StartCoroutine(watcher.load_page(url, toTop));
		}
		private IEnumerator load_page(string url, bool toTop)
		{
			UnityWebRequest www = UnityWebRequest.Get(server + url);
			yield return www.SendWebRequest();
			if(www.result!=UnityWebRequest.Result.Success)
			{
				dbg(url+": "+www.error, "Error");
				vault.data.loadingIndicator.SetActive(false);
				yield break;
			}
			act.Map = JsonConvert.DeserializeObject<JNMapObject>(www.downloadHandler.text);
			vault.data.lockUI = act.Map.lockUI;
			vault.data.override_tab = act.Map.override_tab;
			vault.data.scrollOverride = act.Map.scrollOverride;
			vault.data.screenReload = act.Map.screenReload;
			if(toTop)
			{
				vault.data.resetCamera = true;
			}
			if(act.Map.reqType==2)
			{
				vault.data.loadingIndicator.SetActive(false);
				GetComponent<layoutManager>().startBattle();
			}
			else
			{
				GetComponent<layoutManager>().startLoading();
			}
		}
		public void dbg(string msg, string tag)
		{
			// An empty tag gives "[dbg] msg"; the tag "Error" gives "[dbg Error] msg".
			Debug.Log("[dbg"+(tag==string.Empty?"":" "+tag)+"] "+msg);
		}
		public void disableButton()
		{
			GetComponent<Button>().enabled = false;
		}
	}
}

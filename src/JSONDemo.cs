/*
 * Downloads a JSON array when the object starts, cuts it into per-object strings by hand, parses
 * entry num into data, then downloads the image named by its app_img and shows it on this object's
 * Image, which is enabled only if that second download succeeds. ButtonClick opens
 * data.description when it is an absolute http or https link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JSONDemo : MonoBehaviour {
	public int num;
	Image img;
	string gameLink;
	public JsonData data;

	void Start () {
		img = GetComponent<Image> ();
		StartCoroutine(LoadGameData ());
	}

	[System.Serializable]
	public class JsonData{
		public string id;
		public string name;
		public string description;
		public string app_img;
		public string service_id;
		public string parnet_id;
	}

	[System.Serializable]
	public class JsonDataArray{
		public List<JsonData> jsonData;
	}

	public void ButtonClick(){
		if (IsWebLink(data.description)) {
			Application.OpenURL(data.description);
		}
	}

	private static bool IsWebLink(string url){
		System.Uri uri;
		return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}


	IEnumerator LoadGameData() {
		string gameUrl = "http://www.apps-studio.example/sandbox/mobileapps/apps/getCategory/?id=988";
		WWW www = new WWW(gameUrl);
		yield return www;
		// Without a feed (no network, server down or an empty reply) the tile stays hidden.
		if (www.error != null || www.text.Length < 2) {
			yield break;
		}
		// Strips the outer brackets and splits on '}', so no object may hold a '}' inside;
		// "[{a},{b}]" yields "{a}" directly and ",{b" becomes "{b}" in the loop, while the empty
		// piece after the last brace is left as is, so num must point below it.
		string val = www.text.Substring (1, www.text.Length-2);
		string[] vals = val.Split('}');
		vals [0] += "}";
		for (int i = 1; i < vals.Length-1; i++) {
			vals[i] = vals[i].Substring(1);
			vals[i] += "}";
		}
		string gameData = vals[num];
		data = JsonUtility.FromJson<JsonData>(gameData);

		string gameImg = data.app_img;
		WWW wwwImg = new WWW(gameImg);
		yield return wwwImg;
		if(wwwImg.error == null){
			Texture2D texture = wwwImg.texture;
			img.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
			img.enabled = true;
		}

	}


}

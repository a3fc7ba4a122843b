/*
 * Builds a language list at Start by cloning a template child once per supported language. Each
 * clone is stacked below the last by the template's height. Each clone's button sets
 * Localizer.Language to its language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaguageMenu : MonoBehaviour {
	LocalizeSource source;
	// Use this for initialization
	void Start () {
		source = LocalizeSource.Instance;
		BuilMenu();
	}
	
	void BuilMenu () {

		var langs = source.supportedLanguages();
		GameObject go = null;
		// A direct child named _tmp must exist, because it is the template for every entry.
		foreach (Transform trans in transform)
		{
			if (trans.gameObject.name == "_tmp")
			{
				go = trans.gameObject;
				break;
			}
		}

		var rect = go.GetComponent<RectTransform>().rect;
		var height = rect.height;
		
		var pos = go.GetComponent<RectTransform>().anchoredPosition;

		foreach (var l in langs) {
			// The per-iteration copy gives each listener its own language.
			var lang = l;
			var newGo = Instantiate(go);
			newGo.name = l.ToString();
			// SetParent keeps the world position by default, so the anchored position and scale
			// are reset right after.
			newGo.transform.SetParent(transform);
			newGo.GetComponent<Text>().text = l.ToString();
			newGo.GetComponent<RectTransform>().anchoredPosition = pos;
			newGo.GetComponent<RectTransform>().localScale = Vector3.one;

			var btn = newGo.GetComponent<Button>();
			btn.onClick.AddListener(() => {
				OnSelectLanguage(lang);
			});

			pos.y -= height;
		}

		// The template is hidden only after cloning, so the clones copy its active state.
		go.SetActive(false);
	}

	public void OnSelectLanguage (SystemLanguage lang)
	{
		Debug.Log("Choose " + lang);
		Localizer.Language = lang;
	}

}

using System.Collections.Generic;
using UnityEngine;
using AW.Graphics;

/// <summary>
/// Holds the sprite templates of every set started so far; a set is read from Resources/Sprites once.
/// </summary>
public class SpriteManager
{
	public static SpriteManager instance;

	Dictionary<string, SpriteTemplate> templates = new Dictionary<string, SpriteTemplate>();
	List<string> sets = new List<string>();

	public static SpriteManager GetInstance() {
		if(instance == null) {
			instance = new SpriteManager();
		}
		return instance;
	}

	public void Start(string setName) {
		if(sets.Contains(setName)) {
			return;
		}
		sets.Add(setName);
		SpriteTemplateParser parser = new SpriteTemplateParser();
		parser.Start(Resources.Load("Sprites/" + setName, typeof(TextAsset)) as TextAsset);
		parser.Finish();
		foreach(SpriteTemplate template in parser.templates) {
			templates[template.id] = template;
		}
		Debug.Log("SpriteManager: " + setName + " read, " + parser.templates.Count + " templates");
	}

	/// <summary>
	/// The template with that id, or null.
	/// </summary>
	public SpriteTemplate GetTemplate(string id) {
		SpriteTemplate template;
		templates.TryGetValue(id, out template);
		return template;
	}
}

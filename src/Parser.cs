/*
 * Start parses the whole text into a tree of Node objects first, with one root per top-level name.
 * Only after everything has parsed does it walk each tree depth-first through CallOnNode, so a
 * syntax error anywhere stops every callback. The cursor pos moves through text, and SkipSpaces,
 * ReadName and Expect advance it, throwing FormatException on bad input. Exceptions thrown by
 * CallOnNode itself are not caught.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads the game's text data, Node{key="value" ... Child{...}}, and calls CallOnNode once per node,
/// parent first, with the node path joined by '/'. Pairs may touch; quoted text is kept as written.
/// A malformed text logs an error and calls nothing.
/// </summary>
public abstract class Parser {
	protected TextAsset asset;
	string text;
	int pos;

	class Node {
		public string path;
		public List<ParserValue> pairs = new List<ParserValue>();
		public List<Node> children = new List<Node>();
	}

	protected abstract void CallOnNode(ref string name, List<ParserValue> pairs);

	public void Start(TextAsset asset) {
		this.asset = asset;
		// asset is kept so that subclasses can reach it while handling nodes.
		Start(asset.text);
	}

	public void Start(string text) {
		this.text = text;
		// Resetting pos lets the same parser read another text.
		pos = 0;
		List<Node> roots = new List<Node>();
		try {
			while(SkipSpaces()) {
				roots.Add(ReadNode(ReadName()));
			}
		} catch(System.FormatException e) {
			Debug.LogError("Parser error: " + e.Message);
			return;
		}
		foreach(Node node in roots) {
			Call(node);
		}
	}

	void Call(Node node) {
		string path = node.path;
		// The path is passed as a copy, so a subclass that changes it through ref leaves node.path
		// as it was.
		CallOnNode(ref path, node.pairs);
		foreach(Node child in node.children) {
			Call(child);
		}
	}

	bool SkipSpaces() {
		while(pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
		return pos < text.Length;
	}

	string ReadName() {
		// A name ends at whitespace, a brace, '=' or a quote; in Anim{id="a"} the first name read
		// is "Anim".
		int start = pos;
		while(pos < text.Length && !char.IsWhiteSpace(text[pos]) && "{}=\"".IndexOf(text[pos]) < 0) pos++;
		if(pos == start) throw new System.FormatException("name expected at " + pos);
		return text.Substring(start, pos - start);
	}

	void Expect(char c) {
		if(!SkipSpaces() || text[pos] != c) throw new System.FormatException("'" + c + "' expected at " + pos);
		pos++;
	}

	Node ReadNode(string path) {
		Node node = new Node();
		node.path = path;
		Expect('{');
		// If the closing brace is missing, SkipSpaces fails at the end of the text, the loop stops
		// and Expect('}') throws.
		while(SkipSpaces() && text[pos] != '}') {
			string name = ReadName();
			if(SkipSpaces() && text[pos] == '=') {
				pos++;
				Expect('"');
				// A value runs to the next quote with no escape, so a value cannot contain a
				// quote.
				int end = text.IndexOf('"', pos);
				if(end < 0) throw new System.FormatException("unclosed quote at " + pos);
				ParserValue pair;
				pair.key = name;
				pair.value = text.Substring(pos, end - pos);
				node.pairs.Add(pair);
				pos = end + 1;
			} else {
				// A child's path extends its parent's, so Anim inside Anims becomes "Anims/Anim".
				node.children.Add(ReadNode(path + "/" + name));
			}
		}
		Expect('}');
		return node;
	}
}

using UnityEngine;
using System.IO;

/// <summary>
/// Writes values one after another into a byte buffer (Save puts it in a file and empties it) and
/// reads them back in the same order from a TextAsset's bytes.
/// </summary>
public class BinaryImage {
	MemoryStream stream = new MemoryStream();
	BinaryWriter writer;
	BinaryReader reader;

	public BinaryImage() {
		writer = new BinaryWriter(stream);
	}

	public void SaveFloat(float value) { writer.Write(value); }
	public void SaveInt32(int value) { writer.Write(value); }
	public void SaveInt16(short value) { writer.Write(value); }
	public void SaveByte(byte value) { writer.Write(value); }
	public void SaveString(ref string value) { writer.Write(value); }

	public void Save(string path) {
		writer.Flush();
		File.WriteAllBytes(path, stream.ToArray());
		stream.SetLength(0);
	}

	public void Open(TextAsset asset) {
		reader = new BinaryReader(new MemoryStream(asset.bytes));
	}

	public float ReadFloat() { return reader.ReadSingle(); }
	public int ReadInt32() { return reader.ReadInt32(); }
	public short ReadInt16() { return reader.ReadInt16(); }
	public byte ReadByte() { return reader.ReadByte(); }
	public void ReadString(ref string value) { value = reader.ReadString(); }
}

/*
 * Writes a float, an Int32, an Int16, a byte and a string through a BinaryImage to
 * testBinary.bytes under Application.dataPath. It then reads the same sequence back from the
 * assigned TextAsset and logs each value.
 */
using System;
using UnityEngine;

public class BinaryExecutor : MonoBehaviour {

    public TextAsset asset;
    
    private BinaryImage binary = new BinaryImage();
    
    // Use this for initialization
    void Start () {
        
    }

    void Save()
    {
        int m    = 0xFF;
        Int16 s = 0x0F;
        byte  b = 0x41;
        string t = @"Hola Mundo";
        float f = 3.141f;
      
        binary.SaveFloat(f);
        binary.SaveInt32(m);
        binary.SaveInt16(s);
        binary.SaveByte(b);
        binary.SaveString(ref t);
        binary.Save(Application.dataPath + "/testBinary.bytes");
    }

    
    void Load()
    {
        int m = 0x00;
        Int16 s = 0x00;
        byte b = 0x00;
        string t = string.Empty;
        float f = 0.000f;

        binary.Open(asset);
        
        // Reads follow the write order in Save exactly: float, Int32, Int16, byte, string.
        // Reordering either side pairs the stored bytes with the wrong types.
        f = binary.ReadFloat();
        m = binary.ReadInt32();
        s = binary.ReadInt16();
        b = binary.ReadByte();
        binary.ReadString(ref t);
        
        Debug.Log(f);
        Debug.Log(m);
        Debug.Log(s);
        Debug.Log(b);
        Debug.Log(t);
    }

    
    // Update is called once per frame
    void Update () {
    }
}

using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

[AttributeUsage( AttributeTargets.Field )]
public class GameEntityFieldNameAttribute : System.Attribute{
	
	private string fieldName = string.Empty;
	public GameEntityFieldNameAttribute(string fieldName){
		this.fieldName = fieldName;
	}
	
	public string FieldName{
		get{ return fieldName;}
	}
}

[AttributeUsage( AttributeTargets.Class )]
public class GameEntityTypeAttribute : System.Attribute{
	
	private Type gameEntityType;
	public GameEntityTypeAttribute(Type gameEntityType){
		this.gameEntityType = gameEntityType;
	}
	
	public Type GameEntityType{
		get{ return gameEntityType;}
	} 
}

public class EditorFieldsHash{
	
	//	public Dictionary<field in gameType, field in editorType>
	public Dictionary<FieldInfo, FieldInfo> hash = new Dictionary<FieldInfo, FieldInfo>();
	
	//	la,bi para poder iterar tan rapido como en un array
	public int Count;
	public List<FieldInfo> lKeys;
	public List<FieldInfo> lValues;
}

public class BaseEditorEntity : MonoBehaviour {
	
	private static Dictionary<Type, EditorFieldsHash> definitionsTable = new Dictionary<Type, EditorFieldsHash>();
	private static Dictionary<Type, Type> entityTypes = new Dictionary<Type, Type>();

	//temporales para iterar rapido
	static Type tmpGameType;
	static EditorFieldsHash tmpHash;
	static FieldInfo gameFi;
	static FieldInfo editorFi;
	
	//	cada instancia guarda su posicion en el eje y, que no va a cambiar inclusive si el padre se mueve, solo cambia en tiempo de ejecucion...
	[HideInInspector]
	public Vector3 chunkPosition;	//NO TOCAR
	
	//	este campo esta porque pasar el ext type por GetType() en c# estandard es problematico
	[HideInInspector]
	public Type reflectedGameEntityType;
	
	public PathSide side;


	/// <summary>
	/// Runs in Awake for every instance, but the field map is built once per game type; later
	/// instances only set reflectedGameEntityType.
	/// </summary>
	public void BuildTypeData ()
	{
		Type editorType = this.GetType ();

		GameEntityTypeAttribute[] garr = editorType.GetCustomAttributes (typeof(GameEntityTypeAttribute), true) as GameEntityTypeAttribute[];
		Type gameType = null;

		// Exactly one GameEntityTypeAttribute is required; zero or several count as missing.
		if (garr.Length == 1) {
			gameType = garr [0].GameEntityType;
		}

		if (gameType == null) {
			Debug.LogError ("cant build editor data for type: " + editorType.Name + ", you are missing the GameEntityTypeAttribute");
			return;
		}

		reflectedGameEntityType = gameType;

		// The first editor type registered for a game type wins; another editor type mapping the
		// same game type reuses its table.
		if (definitionsTable.ContainsKey (gameType)) {
			return;
		}

		EditorFieldsHash efHash = new EditorFieldsHash ();
		
		FieldInfo[] fArr = editorType.GetFields (BindingFlags.Public | BindingFlags.Instance);
		
		//la llave es siempre el campo del gameType, el campo del editor es el representante.
		//	en los gameType los campos son publicos
		//	a los campos del editor el nombre se lo damos con GameEntityFieldNameAttribute
		foreach (FieldInfo fi in fArr) {
			
			GameEntityFieldNameAttribute[] attrs = fi.GetCustomAttributes (typeof(GameEntityFieldNameAttribute), true) as GameEntityFieldNameAttribute[];
			
			if (attrs.Length == 1) {
				
				string fieldName = attrs [0].FieldName;

				// GetField with no flags finds only public fields, so the mapped game fields must
				// be public.
				FieldInfo gameFieldInfo = gameType.GetField (fieldName);

				if (gameFieldInfo == null) {
					Debug.LogWarning ("field " + fieldName + " not found in " + gameType.Name);
				} else if (gameFieldInfo.FieldType != fi.FieldType) {
					Debug.LogError ("Editor field type error in " + editorType + ", gameType is " + gameFieldInfo.FieldType + " and editorType is " + fi.FieldType);
				} else {
					efHash.hash.Add (gameFieldInfo, fi);
				}
			}
		}

		entityTypes.Add (gameType, editorType);

		// Keys and values are copied in the same enumeration order, so lKeys[i] pairs with
		// lValues[i].
		efHash.lKeys = new List<FieldInfo> (efHash.hash.Keys);
		efHash.lValues = new List<FieldInfo> (efHash.hash.Values);
		efHash.Count = efHash.hash.Keys.Count;

		definitionsTable.Add (gameType, efHash);
	}
	
	public static void DebugLogTable ()
	{
		string c = string.Empty;			

		foreach (Type gameType in definitionsTable.Keys) {
			
			c += "**************************************************************************\n";
			c += "gameType: " + gameType.Name + "   editorType: " + entityTypes [gameType].Name + "\n";
			c += "Fields:\n";

			EditorFieldsHash hash = definitionsTable [gameType];
			
			foreach (var item in hash.hash.Keys) {
				c += "gameField: " + item.Name + "   editorField: " + hash.hash [item].Name + "   fieldType: " + item.FieldType;
				c += "\n";
			}
		}
		c += "**************************************************************************\n";
		Debug.Log (c);
	}
	
	/*
	*	SetGameEntityValues()
	*	llamado por  ChunksManager
	* 
	* 	gameEntity pasado como object, para perder el chequeo del compilador y poder pasar parametro de campo como typeOf:
	* 
	*	EJ QUE SETEA BORDER LENGTH PARA EL ENTITY DE GAME, CON EL VALOR QUE TIENE EL ENTITY EDITOR: 
	* 	myEntityEditor.SetGameEntityValues( myEntityGame );
	*/
	public void SetGameEntityValues (object gameEntity)
	{
		// The temporaries are static, so this must not run from several threads at once.
		tmpGameType = gameEntity.GetType ();
		
		if (!definitionsTable.TryGetValue (tmpGameType, out tmpHash)) {
			Debug.LogError ("cant set values for object of type " + tmpGameType);
			return;
		}
		
		for (int i=0; i<tmpHash.Count; i++) {
			
			gameFi = tmpHash.lKeys [i];         
			editorFi = tmpHash.lValues [i];
			
			gameFi.SetValue (gameEntity, editorFi.GetValue (this));
		}
	}

	void Awake(){

		BuildTypeData();
	}
}

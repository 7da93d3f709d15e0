/*
 * Converts objects to and from nested string-keyed dictionaries for JsonFx by reflecting over
 * public fields. convertToJson walks an object, or each element of an object array, into a
 * dictionary with a "type" entry holding the runtime type name and one entry per field. Primitives
 * and strings become their ToString text, nulls become the text "null", and other values become
 * nested dictionaries. convertFromJson creates an instance of the requested type, checks its
 * "type" entry, and unpackageObject writes the fields back, resolving nested types through
 * resolveType.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Linq;
using JsonFx.Json;
using UnityEngine;


public class JsonPacker{

    public JsonPacker()
    {
    }

    /// <summary>
    /// resolveType searches this when Type.GetType cannot find a name; until init runs it stays
    /// null and only Type.GetType is used.
    /// </summary>
    public static Assembly Assembly = null;

    public static void init(System.Reflection.Assembly asm)
    {
        Assembly = asm;
    }

    private static bool DebugEnable = false;
    
    private static void DebugLog(string s)
    {
        if (DebugEnable)
            Debug.Log(s);
    }

	// Convertors
	private static Dictionary<string,object> packageUpObject(object obj)
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		// This entry is added before the fields, so a public field named "type" makes a later Add
		// throw on the duplicate key.
		result.Add("type", getStringType(obj));

		// GetFields() returns public fields only, static ones included, so private state is never
		// packed.
		FieldInfo[] fields = obj.GetType().GetFields();
		foreach(FieldInfo fInfo in fields)
		{
			var value = fInfo.GetValue(obj);
			if (value != null)
			{
				JsonPacker.DebugLog(fInfo.Name + " " + value.ToString() );
				// Example: an int field holding 5 is stored as the string "5", which
				// unpackageObject turns back into an int with Convert.ChangeType.
				if (fInfo.FieldType.IsPrimitive || fInfo.FieldType.Name == "String")
				{
					result.Add(fInfo.Name, value.ToString() );

				} else 
				{  
					result.Add(fInfo.Name, packageUpObject(value));

				}
			}
			else 
			{  
				result.Add(fInfo.Name, "null");
			}
		}
		return result;
	}
	
	private static object[] packageUpArray(object obj)
	{
		List<object> result = new List<object>();
		// Each element is packed as a full object with its own "type" entry, so a null element
		// throws at obj.GetType().
		foreach(object data in (object[])obj)
		{
			result.Add( packageUpObject(data) );
		}
		return result.ToArray();
		
	}

	private static object unpackageObject(Dictionary<string,object> json, string type, object emptyObject)
	{ 	
		JsonPacker.DebugLog("unpackageObject " + emptyObject.GetType().ToString() );
		Type defaultType = Type.GetType(type);
		if (defaultType == null) 
		{
			defaultType = emptyObject.GetType();
		}

		FieldInfo[] fields = defaultType.GetFields();

		JsonPacker.DebugLog("GOT FIELDS of " + defaultType.ToString() );
		foreach (FieldInfo fInfo in fields)
		{
			// The dictionary indexer throws when a field has no key, so the JSON must carry every
			// public field; const fields are skipped, and a "null" value leaves the field as it
			// is.
			if (!fInfo.IsLiteral && (json[fInfo.Name] != null && json[fInfo.Name].ToString() != "null"))
			{
			JsonPacker.DebugLog("UNPACKING " + fInfo.Name + " with value " + json[fInfo.Name].ToString() );
				if (fInfo.FieldType.IsPrimitive || fInfo.FieldType.Name.ToLower() == "string")
				{
					object value = Convert.ChangeType(json[fInfo.Name].ToString(), fInfo.FieldType);
					
					fInfo.SetValue(emptyObject, value);

				}
                else
                {
                    object value = fInfo.GetValue(emptyObject);
                    type = ((Dictionary<string, object>)json[fInfo.Name])["type"].ToString();

                    Type nestedType = resolveType(type);
                    // The nested "type" must resolve and fit the declared field type, or unpacking
                    // stops with an exception.
                    if (nestedType == null || !fInfo.FieldType.IsAssignableFrom(nestedType))
                    {
                        throw new System.Exception("Unexpected type " + type + " for field " + fInfo.Name);
                    }

                    // An existing nested instance is filled in place; a null field gets a fresh
                    // instance from Initialise.
                    if (value == null)
                    {
                        object result = Initialise(type);
                        result = unpackageObject((Dictionary<string, object>)json[fInfo.Name], type, result);
                        fInfo.SetValue(emptyObject, result);
                    }
                    else
                    {
                        object result = unpackageObject((Dictionary<string, object>)json[fInfo.Name], type, value);
                        fInfo.SetValue(emptyObject, result);
                    }

                }
            }
			else
			{
				JsonPacker.DebugLog("FAILED WITH if (!fInfo.IsLiteral && (json[fInfo.Name] != null && json[fInfo.Name].ToString() != null))");
			}
		}
		return emptyObject;
	}
	 

	
	private static object[] unpackageArray(object[] json, string type, object emptyObject)
	{ 
		
		object[] emptyObjectArray = (object[])emptyObject;
		
		// The loop runs over the target array's length, so json needs at least as many entries;
		// null slots are filled with new instances of the element type.
		for(int i = 0; i < emptyObjectArray.Length; i++)
		{	
			string packetType = ((Dictionary<string,object>)json[i])["type"].ToString();
			
			JsonPacker.DebugLog("packetType: " + packetType);
			
			object tempObj = emptyObjectArray[i];
			
			if (tempObj == null)
			{
				tempObj = Initialise( emptyObject.GetType().GetElementType().ToString()  );
			}
				
			emptyObjectArray[i] = unpackageObject((Dictionary<string,object>)json[i], tempObj.GetType().ToString(), tempObj);
			
			 
		}
		return emptyObjectArray;
		
	}
	
	//======================
	// Public
	//======================

	public static object convertToJson(object obj){
		JsonPacker.DebugLog("PACKAGING UP " + obj.GetType());
		object returnObj = null;
		
		if (obj.GetType().IsArray){
			JsonPacker.DebugLog("PACKAGING ARRAY UP " + obj.GetType());
			returnObj = packageUpArray(obj);
		}
		else{
			JsonPacker.DebugLog("PACKAGING OBJECT UP " + obj.GetType());
			returnObj = packageUpObject(obj);
		}
		return returnObj;
	}
	
	public static object convertFromJson(Dictionary<string, object> json, Type t){
		object obj = Initialise(t.ToString());
		JsonPacker.DebugLog(JsonWriter.Serialize (json));
		string type = json["type"].ToString();
		
		// Example: for t = Foo, the "type" entry must read exactly "Foo", the string getStringType
		// produces, or an exception is thrown.
		if (type != getStringType(obj))
		{
			JsonPacker.DebugLog(type + " " + getStringType(obj));
			throw new System.Exception("Please pass in the right object");
		}
		
		if (obj.GetType().IsArray)
		{
			JsonPacker.DebugLog("UNPACKAGING ARRAY " + obj.GetType());
		}
		else
		{
			JsonPacker.DebugLog("UNPACKAGING OBJ " + obj.GetType());
			obj = unpackageObject (json, type, obj);
		}
		return obj;
	}
	
	private static string getStringType(object obj){
		return obj.GetType().ToString();
	}
	
	private static Type resolveType(string type) {
		System.Type objectType = Type.GetType(type, false);
		if(objectType == null && Assembly != null) {
			foreach(Type t in Assembly.GetTypes()) {
				// This compares the short type name without its namespace and takes the first
				// match.
				if(t.Name == type) {
					objectType = t;
					break;
				}
			}
		}
		return objectType;
	}
	
	private static object Initialise(string type) {
		System.Type objectType = resolveType(type);
		
		
		
		// The true argument allows a non-public parameterless constructor; a name resolveType
		// cannot find gives null, which CreateInstance rejects.
		return Activator.CreateInstance(objectType, true);
	}
	
}

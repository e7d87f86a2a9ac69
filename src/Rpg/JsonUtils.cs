/*
 * Converts SysJsonData trees into .NET objects by reflection. JsonToObject chooses a conversion
 * from the JSON node type and the requested target Type. A dictionary node becomes a new instance
 * whose public fields are filled by Load, and Load calls JsonToObject for each field, so nested
 * objects are built recursively. Import is the typed entry point, and FindTable picks one named
 * entry out of a list of Name/Data records.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using DRAROTEC;

namespace Rpg {
    public static class JsonUtils {
        /// <summary>
        /// T must match what JsonToObject actually produces, because the cast unboxes value types
        /// exactly: an integer node comes back as a boxed int or long.
        /// </summary>
        public static T Import<T>( SysJsonData json ) {
            return (T)JsonToObject(json, typeof(T));
        }
        
        /// <summary>
        /// Matches each dictionary key to a public field of the same name on the object's runtime
        /// type and assigns the converted value. Keys with no such field are ignored, and a null or
        /// non-dictionary json leaves the object unchanged. For example {"hp":10,"kind":"Fire"}
        /// sets an int field hp to 10 and sets an enum field kind by parsing the name Fire.
        /// </summary>
        public static void Load( object obj, SysJsonData json ) {
            if( json != null && json.jsonType == SysJsonType.Dictionary ) {
                Type type = obj.GetType();
                var vars = json.dictionary;
                foreach( var v in vars ) {
                    FieldInfo f  = type.GetField(v.Key);
                    if( f != null ) {
                        f.SetValue(obj, JsonToObject(v.Value, f.FieldType));
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns null for null, Invalid or Null JSON, and for lists whose target is neither an
        /// array nor a generic IList implementation.
        /// </summary>
        public static object JsonToObject( SysJsonData json, Type type ) {
            object ret = null;
            
            if( json != null ) {
                switch( json.jsonType ) {
                    case SysJsonType.Invalid:  break;
                    case SysJsonType.Null:     break;
                    case SysJsonType.Bool:     ret = json.boolValue; break;
                    // An integer node is read as long only when the target is exactly Int64; every
                    // other target receives the int reading.
                    case SysJsonType.Long:	if( type == typeof(Int64) ) {
                                                        ret = json.longValue;
                                                    } else {
                                                        ret = json.intValue;
                                                    }
                                                    break;
                    // A floating node gives a double only for a double target, and a float
                    // otherwise.
                    case SysJsonType.Double:	if( type == typeof(double) ) {
                                                        ret = json.doubleValue;
                                                    } else {
                                                        ret = json.floatValue;
                                                    }
                                                    break;
                    // A string node is read according to the target type; Enum.Parse matches the
                    // member name and throws when no such member exists.
                    case SysJsonType.String:	if( type.IsEnum ) {
                                                        ret = System.Enum.Parse(type, json.stringValue);
                                                    }
                                                    else if( type == typeof(string) ) {
                                                        ret = json.stringValue;
                                                    } 
                                                    else if( type == typeof(double) ) {
                                                        ret = json.doubleValue;
                                                    }
                                                    else if( type == typeof(float) ) {
                                                        ret = json.floatValue;
                                                    } 
                                                    else if( type == typeof(bool) ) {
                                                        ret = json.boolValue;
                                                    } 
                                                    else if( type == typeof(Int64) ) {
                                                        ret = json.longValue;
                                                    } 
                                                    else if( type.IsValueType ) {
                                                        ret = json.intValue;
                                                    } 
                                                    else {
                                                        SysJsonData subJson = SysJsonData.CreateFromJsonText(json.stringValue);
                                                        ret = JsonToObject(subJson, type);
                                                    }
                                                    break;
                    // Activator.CreateInstance needs a parameterless constructor on the target;
                    // Load then fills the new instance's fields.
                    case SysJsonType.Dictionary:ret = System.Activator.CreateInstance( type );
                                                Load(ret, json );
                                                break;
                    // Arrays are sized from the node's Length and filled element by element.
                    case SysJsonType.List:	if( type.IsSubclassOf(typeof(System.Array)) ) {
                                                        Type eType = type.GetElementType();
                                                        Array array = Array.CreateInstance(eType, json.Length);
                                                        for(int i = 0; i < json.Length ; i++) {
                                                            object elm = null;
                                                            // Value-type and string elements go through
                                                            // JsonToObject. Any other element type is
                                                            // constructed and filled by Load, so for those
                                                            // elements only dictionary nodes carry data and any
                                                            // other node leaves a default instance.
                                                            if( eType.IsValueType || eType == typeof(string) ) {
                                                                elm = JsonToObject(json.list[i], eType);
                                                            } else {
                                                                elm = System.Activator.CreateInstance(eType);
                                                                Load(elm, json.list[i]);
                                                            }
                                                            array.SetValue(elm, i);
                                                        }
                                                        ret = array;
                                                    } else if( type.IsGenericType && typeof(IList).IsAssignableFrom(type) ) {
                                                        // The element type is the first generic argument,
                                                        // for example int for List<int>, and the list itself
                                                        // is created with its parameterless constructor.
                                                        Type eType = type.GetGenericArguments()[0];
                                                        IList list = System.Activator.CreateInstance(type) as System.Collections.IList;
                                                        for(int i = 0; i < json.Length ; i++) {
                                                            object elm = null;
                                                            if( eType.IsValueType || eType == typeof(string) ) {
                                                                elm = JsonToObject(json.list[i], eType);
                                                            } else {
                                                                elm = System.Activator.CreateInstance(eType);
                                                                Load(elm, json.list[i]);
                                                            }
                                                            list.Add(elm);
                                                        }
                                                        ret = list;
                                                    }
                                                    break;
                    default:                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Scans a list node for the first dictionary entry whose Name string equals name and
        /// returns that entry's Data node. A non-list input or no match gives null. For example,
        /// [{"Name":"Items","Data":[...]}] with name Items returns the array under Data.
        /// </summary>
        public static SysJsonData FindTable(SysJsonData json, string name) {
            if( json != null && json.jsonType == SysJsonType.List ) {
                foreach( SysJsonData data in json.list ) {
                    if( data.jsonType == SysJsonType.Dictionary && string.Equals(name, data.dictionary["Name"].stringValue) ) {
                        return data.dictionary["Data"];
                    }
                }
            }
            return null;
        }
    }
}

/*
 * Represents a network message as a numeric type plus attributes keyed by numeric id, and converts
 * it to and from a binary stream and to JSON-like text. The encoding of each attribute is chosen
 * by looking up its id in NetworkDefs.gAttrDecls, both when reading and when writing, so both ends
 * must share those declarations. On the wire a message is a UInt32 type, an Int32 attribute count,
 * then each attribute as a UInt32 id followed by its value. Nested and array attributes repeat
 * that layout recursively. Setters box values into the dictionary and getters unbox them, so each
 * value must be stored as the exact CLR type its declared kind expects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System;

public class StructuredData {
	public enum AttrType {
		BOOL,
		INT,
		STRING,
		FLOAT,
		DOUBLE,
		VEC2,
		VEC3,
		VEC4,
		QUAT,
		ARRAY,
		DATA
	}

	public UInt32 type;
	public Dictionary<UInt32, System.Object> data;
	
	public StructuredData() {
		data = new Dictionary<uint, object>();
	}

	public StructuredData(UInt32 type_) {
		type = type_;
		data = new Dictionary<uint, object>();
	}

	/// <summary>
	/// Reads one message from the current stream position and leaves the stream just past it, which
	/// lets nested and array attributes recurse on the same stream. BitConverter decodes numbers in
	/// the machine's byte order.
	/// </summary>
	public StructuredData(Stream stream) {
		byte [] temp_buf = new byte[1024];

		// temp_buf is shared by every fixed-size field, and each read overwrites its start, so
		// each value is converted before the next read.
		ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(UInt32)));
		type = BitConverter.ToUInt32(temp_buf, 0);
		
		ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Int32)));
		int num_attr = BitConverter.ToInt32(temp_buf, 0);
		
		data = new Dictionary<uint, object>();
		
		for(int i = 0; i < num_attr; ++i) {
			ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(UInt32)));
			UInt32 attr_id = BitConverter.ToUInt32(temp_buf, 0);

			if(!NetworkDefs.gAttrDecls.ContainsKey(attr_id)) {
				Debug.LogError("Attribute not found for some stupid reason: " + attr_id);
			}


			NetworkDefs.AttrDecl d = NetworkDefs.gAttrDecls[attr_id];
			switch(d.type) {
			case NetworkDefs.AttrType.BOOL:
				// One byte; any nonzero value reads as true.
				ReadFull(stream, temp_buf, 1);
				data[attr_id] = BitConverter.ToBoolean(temp_buf, 0);
				break;
			case NetworkDefs.AttrType.INT:
				ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Int32)));
				data[attr_id] = BitConverter.ToInt32(temp_buf, 0);
				break;
			case NetworkDefs.AttrType.FLOAT:
				// FLOAT values travel as 8-byte doubles and are narrowed here, matching Serialize,
				// which widens them.
				ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
				
				data[attr_id] = (float)BitConverter.ToDouble(temp_buf, 0);
				break;
			case NetworkDefs.AttrType.DOUBLE:
				ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
				data[attr_id] = BitConverter.ToDouble(temp_buf, 0);
				break;
			// Vector and quaternion components are read as consecutive doubles in x, y, z, w
			// order, each narrowed to float.
			case NetworkDefs.AttrType.VEC2: {
					Vector2 vec;
					vec = new Vector2();
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.x = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.y = (float)BitConverter.ToDouble(temp_buf, 0);
					
					data[attr_id] = vec;
				}
				break;
			case NetworkDefs.AttrType.VEC3: {
					Vector3 vec;
					vec = new Vector3();
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.x = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.y = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.z = (float)BitConverter.ToDouble(temp_buf, 0);
					
					data[attr_id] = vec;
				}
				break;
			case NetworkDefs.AttrType.VEC4: {
					Vector4 vec;
					vec = new Vector4();

					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.x = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.y = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.z = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.w = (float)BitConverter.ToDouble(temp_buf, 0);
					
					data[attr_id] = vec;
				}
				break;
			case NetworkDefs.AttrType.QUAT: {
					Quaternion vec;
					vec = new Quaternion();

					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.x = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.y = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.z = (float)BitConverter.ToDouble(temp_buf, 0);
					ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Double)));
					vec.w = (float)BitConverter.ToDouble(temp_buf, 0);
					
					data[attr_id] = vec;
				}
				break;
			case NetworkDefs.AttrType.STRING: {
				ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Int32)));
				int char_count = BitConverter.ToInt32(temp_buf, 0);
				// A negative length is rejected before any bytes are read; zero yields an empty
				// string.
				if(char_count < 0) {
					throw new InvalidDataException("Invalid string length: " + char_count);
				}
				// Strings can be longer than the 1024-byte temp_buf, so ReadBytes reads them in
				// buffer-sized chunks.
				byte [] str_buf = ReadBytes(stream, char_count, temp_buf);
				
				data[attr_id] = Encoding.ASCII.GetString(str_buf, 0, str_buf.Length);
			} break;
			case NetworkDefs.AttrType.ARRAY_DATA: {
				ReadFull(stream, temp_buf, Marshal.SizeOf(typeof(Int32)));
				List<StructuredData> list = new List<StructuredData>();
				// Each element is a complete nested message read recursively; a count of zero or
				// below yields an empty list.
				int size = BitConverter.ToInt32(temp_buf, 0);
				for(int j = 0; j < size; j++) {
					list.Add(new StructuredData(stream));
				}
				data[attr_id] = list;
			} break;
			case NetworkDefs.AttrType.DATA:
				data[attr_id] = new StructuredData(stream);
				break;
			}
		}
	}
	
	/// <summary>
	/// Gathers count bytes by reading at most chunk.Length at a time: 2500 bytes with a 1024-byte
	/// chunk take reads of 1024, 1024 and 452. A count of zero returns an empty array.
	/// </summary>
	private static byte [] ReadBytes(Stream stream, int count, byte [] chunk) {
		MemoryStream result = new MemoryStream();
		int remaining = count;
		while(remaining > 0) {
			int read = Math.Min(chunk.Length, remaining);
			ReadFull(stream, chunk, read);
			result.Write(chunk, 0, read);
			remaining -= read;
		}
		return result.ToArray();
	}
	
	/// <summary>
	/// Stream.Read may return fewer bytes than asked, so this loops until count bytes fill buf from
	/// index 0. A read of zero means the stream ended early and throws EndOfStreamException.
	/// </summary>
	private static void ReadFull(Stream stream, byte [] buf, int count) {
		int offset = 0;
		while(offset < count) {
			int read = stream.Read(buf, offset, count - offset);
			if(read <= 0) {
				throw new EndOfStreamException();
			}
			offset += read;
		}
	}
	
	/// <summary>
	/// Setters add or overwrite. The setter chosen fixes the boxed type, which must match the
	/// declared kind, so a FLOAT attribute needs SetFloat, not SetDouble, or Serialize and the
	/// getters fail to unbox it.
	/// </summary>
	public void SetBool(UInt32 attr_id, bool v) {
		data[attr_id] = v;
	}
	
	public void SetInt(UInt32 attr_id, Int32 v) {
		data[attr_id] = v;
	}
	
	public void SetString(UInt32 attr_id, string v) {
		data[attr_id] = v;
	}
	
	public void SetFloat(UInt32 attr_id, float v) {
		data[attr_id] = v;
	}
	
	public void SetDouble(UInt32 attr_id, double v) {
		data[attr_id] = v;
	}
	
	public void SetVector2(UInt32 attr_id, Vector2 v) {
		data[attr_id] = v;
	}
	
	public void SetVector3(UInt32 attr_id, Vector3 v) {
		data[attr_id] = v;
	}
	
	public void SetVector4(UInt32 attr_id, Vector4 v) {
		data[attr_id] = v;
	}
	
	public void SetQuaternion(UInt32 attr_id, Quaternion v) {
		data[attr_id] = v;
	}
	
	public void SetArray(UInt32 attr_id, List<StructuredData> v) {
		data[attr_id] = v;
	}
	
	public void SetData(UInt32 attr_id, StructuredData v) {
		data[attr_id] = v;
	}
	
	
	/// <summary>
	/// Getters unbox directly, so a missing id throws KeyNotFoundException and a differently typed
	/// value throws InvalidCastException.
	/// </summary>
	public bool GetBool(UInt32 attr_id) {
		return (bool)data[attr_id];
	}
	
	public int GetInt(UInt32 attr_id) {
		return (int)data[attr_id];
	}
	
	public string GetString(UInt32 attr_id) {
		return (string)data[attr_id];
	}
	
	public float GetFloat(UInt32 attr_id) {
		return (float)data[attr_id];
	}
	
	public double GetDouble(UInt32 attr_id) {
		return (double)data[attr_id];
	}
	
	public Vector2 GetVector2(UInt32 attr_id) {
		return (Vector2)data[attr_id];
	}
	
	public Vector3 GetVector3(UInt32 attr_id) {
		return (Vector3)data[attr_id];
	}
	
	public Vector4 GetVector4(UInt32 attr_id) {
		return (Vector4)data[attr_id];
	}
	
	public Quaternion GetQuaternion(UInt32 attr_id) {
		return (Quaternion)data[attr_id];
	}
	
	public List<StructuredData> GetArray(UInt32 attr_id) {
		return (List<StructuredData>)data[attr_id];
	}
	
	public StructuredData GetData(UInt32 attr_id) {
		return (StructuredData)data[attr_id];
	}
	
	/// <summary>
	/// The attribute must already hold a list, for example from SetArray or from reading an array
	/// attribute.
	/// </summary>
	public void ArrayAdd(UInt32 attr_id, StructuredData v) {
		((List<StructuredData>)data[attr_id]).Add(v);
	}
	
	/// <summary>
	/// Writes the layout the stream constructor reads. The branch for each attribute is picked by
	/// the declared kind of its id, not by the stored object, so every id must exist in gAttrDecls.
	/// </summary>
	public void Serialize(Stream ms) {
		ms.Write(BitConverter.GetBytes(type), 0, Marshal.SizeOf(typeof(UInt32)));
		
		int count = data.Count;
		ms.Write(BitConverter.GetBytes(count), 0, Marshal.SizeOf(typeof(Int32)));

		foreach(KeyValuePair<UInt32, System.Object> kv in data) {
			ms.Write(BitConverter.GetBytes(kv.Key), 0, Marshal.SizeOf(typeof(UInt32)));
			
			NetworkDefs.AttrDecl d = NetworkDefs.gAttrDecls[kv.Key];
			switch(d.type) {
			case NetworkDefs.AttrType.BOOL:
				// BitConverter yields one byte for a bool, matching the single byte the reader
				// takes.
				ms.Write(BitConverter.GetBytes((bool)kv.Value), 0, 1);
				break;
			case NetworkDefs.AttrType.INT:
				ms.Write(BitConverter.GetBytes((Int32)kv.Value), 0, Marshal.SizeOf(typeof(Int32)));
				break;
			case NetworkDefs.AttrType.FLOAT: {
					// Widening to double produces the 8-byte FLOAT field the reader expects.
					double temp = (float)kv.Value;
					ms.Write(BitConverter.GetBytes(temp), 0, Marshal.SizeOf(typeof(Double)));
				}
				break;
			case NetworkDefs.AttrType.DOUBLE:
				ms.Write(BitConverter.GetBytes((double)kv.Value), 0, Marshal.SizeOf(typeof(Double)));
				break;
			case NetworkDefs.AttrType.VEC2: {
					ms.Write(BitConverter.GetBytes((double)((Vector2)kv.Value).x), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Vector2)kv.Value).y), 0, Marshal.SizeOf(typeof(Double)));
				}
				break;
			case NetworkDefs.AttrType.VEC3: {
					ms.Write(BitConverter.GetBytes((double)((Vector3)kv.Value).x), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Vector3)kv.Value).y), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Vector3)kv.Value).z), 0, Marshal.SizeOf(typeof(Double)));
				}
				break;
			case NetworkDefs.AttrType.VEC4: {
					ms.Write(BitConverter.GetBytes((double)((Vector4)kv.Value).x), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Vector4)kv.Value).y), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Vector4)kv.Value).z), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Vector4)kv.Value).w), 0, Marshal.SizeOf(typeof(Double)));
				}
				break;
			case NetworkDefs.AttrType.QUAT: {
					ms.Write(BitConverter.GetBytes((double)((Quaternion)kv.Value).x), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Quaternion)kv.Value).y), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Quaternion)kv.Value).z), 0, Marshal.SizeOf(typeof(Double)));
					ms.Write(BitConverter.GetBytes((double)((Quaternion)kv.Value).w), 0, Marshal.SizeOf(typeof(Double)));
				}
				break;
			case NetworkDefs.AttrType.STRING: {
					// The length prefix is the encoded byte count, which the reader takes as
					// char_count.
					byte [] utf8 = Encoding.ASCII.GetBytes((string)kv.Value);
					ms.Write(BitConverter.GetBytes(utf8.Length), 0, Marshal.SizeOf(typeof(Int32)));
					ms.Write(utf8, 0, utf8.Length);
				}
				break;
			case NetworkDefs.AttrType.ARRAY_DATA: {
					List<StructuredData> list = (List<StructuredData>)kv.Value;
					// Writes the element count, then each element as a full nested message.
					ms.Write(BitConverter.GetBytes(list.Count), 0, Marshal.SizeOf(typeof(Int32)));
					foreach(StructuredData s in list) {
						s.Serialize(ms);
					}
				} break;
			case NetworkDefs.AttrType.DATA:
				((StructuredData)kv.Value).Serialize(ms);
				break;
			}
		}
	}

	/// <summary>
	/// Builds JSON-like text by concatenation. The message name comes from gMessageDecls, keys are
	/// the declared attribute names, and numbers use their default string conversion.
	/// </summary>
	public string SaveJSON() {
		string json = "{ ";
		
		json += " \"type\" : \"" + NetworkDefs.gMessageDecls[type].name + "\", ";
		
		foreach(KeyValuePair<UInt32, System.Object> kv in data) {
			NetworkDefs.AttrDecl d = NetworkDefs.gAttrDecls[kv.Key];
			json += "\"" + d.name + "\" : ";
			switch(d.type) {
			case NetworkDefs.AttrType.BOOL:
				json += ((bool)kv.Value ? "true" : "false") + ", ";
				break;
			case NetworkDefs.AttrType.INT:
				json += (Int32)kv.Value + ", ";
				break;
			case NetworkDefs.AttrType.FLOAT:
				json += (float)kv.Value + ", ";
				break;
			case NetworkDefs.AttrType.DOUBLE:
				json += (double)kv.Value + ", ";
				break;
			case NetworkDefs.AttrType.VEC2:
				json += " { \"x\": " + ((Vector2)kv.Value).x + ", \"y\": " + ((Vector2)kv.Value).y + " }, ";
				break;
			case NetworkDefs.AttrType.VEC3:
				json += " { \"x\": " + ((Vector3)kv.Value).x + ", \"y\": " + ((Vector3)kv.Value).y + ", \"z\": " + ((Vector3)kv.Value).z + " }, ";
				break;
			case NetworkDefs.AttrType.VEC4:
				json += " { \"x\": " + ((Vector4)kv.Value).x + ", \"y\": " + ((Vector4)kv.Value).y + ", \"z\": " + ((Vector4)kv.Value).z + ", \"w\": " + ((Vector4)kv.Value).w + " }, ";
				break;
			case NetworkDefs.AttrType.QUAT: json += " { \"x\": " + ((Quaternion)kv.Value).x + ", \"y\": " + ((Quaternion)kv.Value).y + ", \"z\": " + ((Quaternion)kv.Value).z + ", \"w\": " + ((Quaternion)kv.Value).w + " }, ";
				break;
			case NetworkDefs.AttrType.STRING:
				json += "\"" + (string)kv.Value + "\", ";
				break;
			case NetworkDefs.AttrType.ARRAY_DATA: {
					json += "[ ";
					List<StructuredData> list = (List<StructuredData>)kv.Value;
					foreach(StructuredData s in list) {
						json += s.SaveJSON();
					}
					json += " ], ";
				}
				break;
			case NetworkDefs.AttrType.DATA:
				json += ((StructuredData)kv.Value).SaveJSON() + ", ";
				break;
			}
		}
		
		// Every member ends with ", ", and trimming removes the last one before closing, so "{
		// "type" : "M", "a" : 1, " becomes "{  "type" : "M", "a" : 1 } ".
		json = json.TrimEnd(' ', ',') + " } ";

		return json;
	}
};

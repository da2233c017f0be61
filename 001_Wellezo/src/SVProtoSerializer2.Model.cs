using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// The TypeModel side of the game data serializer. A type that has a Read… method here is read by
/// that method; every other type is read by protobuf-net's attribute model. The subtypes of a data
/// class are its ProtoInclude tags and the ProtoDerivedFromData tags of its subclasses; on the wire
/// a subtype's fields sit inside its tag's field of its base's message, and are written first.
/// </summary>
public partial class SVProtoSerializer2
{
	private static readonly Dictionary<Type, Dictionary<int, Type>> s_subtypes = new Dictionary<Type, Dictionary<int, Type>>();
	private static readonly Dictionary<Type, KeyValuePair<Type, int>> s_bases = new Dictionary<Type, KeyValuePair<Type, int>>();
	private static readonly Dictionary<Type, MethodInfo> s_readers = new Dictionary<Type, MethodInfo>();
	private static RuntimeTypeModel s_attributeModel;

	private readonly List<Type> _types = new List<Type>();

	/// <summary>
	/// protobuf-net's attribute model of the game data, with every ProtoDerivedFromData subtype
	/// registered on its base.
	/// </summary>
	public static RuntimeTypeModel AttributeModel
	{
		get
		{
			if (s_attributeModel == null)
			{
				BuildSubtypeTable();
				RuntimeTypeModel model = RuntimeTypeModel.Create();
				foreach (Type type in typeof(ProtoData).Assembly.GetTypes())
				{
					var derived = type.GetCustomAttribute<ProtoDerivedFromDataAttribute>();
					if (derived != null)
					{
						model[derived.baseType].AddSubType(derived.tag, type);
					}
					if (type.IsDefined(typeof(ProtoContractAttribute), false) && !type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
					{
						model[type].SetFactory(typeof(SVProtoSerializer2).GetMethod("Create", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(type));
					}
				}
				s_attributeModel = model;
			}
			return s_attributeModel;
		}
	}

	private static void BuildSubtypeTable()
	{
		foreach (Type type in typeof(ProtoData).Assembly.GetTypes())
		{
			foreach (ProtoIncludeAttribute include in type.GetCustomAttributes<ProtoIncludeAttribute>(false))
			{
				AddSubtype(type, include.Tag, include.KnownType);
			}
			var derived = type.GetCustomAttribute<ProtoDerivedFromDataAttribute>();
			if (derived != null)
			{
				AddSubtype(derived.baseType, derived.tag, type);
			}
		}
	}

	private static void AddSubtype(Type baseType, int tag, Type derived)
	{
		Dictionary<int, Type> subtypes;
		if (!s_subtypes.TryGetValue(baseType, out subtypes))
		{
			s_subtypes[baseType] = subtypes = new Dictionary<int, Type>();
		}
		subtypes[tag] = derived;
		s_bases[derived] = new KeyValuePair<Type, int>(baseType, tag);
	}

	/// <summary>
	/// A new instance of a data class: by its parameterless constructor, or else by the one whose
	/// parameters all have defaults, called with those defaults.
	/// </summary>
	private static object Construct(Type type)
	{
		ConstructorInfo plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (plain != null)
		{
			return plain.Invoke(null);
		}
		ConstructorInfo defaults = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(c => c.GetParameters().All(p => p.IsOptional));
		return defaults.Invoke(defaults.GetParameters().Select(p => p.DefaultValue).ToArray());
	}

	private static T Create<T>()
	{
		return (T)Construct(typeof(T));
	}

	private static Type RootOf(Type type)
	{
		KeyValuePair<Type, int> parent;
		while (s_bases.TryGetValue(type, out parent))
		{
			type = parent.Key;
		}
		return type;
	}

	private static MethodInfo ReaderFor(Type type)
	{
		MethodInfo reader;
		if (!s_readers.TryGetValue(type, out reader))
		{
			reader = typeof(SVProtoSerializer2).GetMethod("Read" + type.Name, BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(ProtoReader), type }, null);
			if (reader != null && reader.IsDefined(typeof(ReadsFromRootAttribute), false))
			{
				reader = null;
			}
			s_readers[type] = reader;
		}
		return reader;
	}

	protected override int GetKeyImpl(Type key)
	{
		if (s_attributeModel == null)
		{
			_ = AttributeModel;
		}
		int index = _types.IndexOf(key);
		if (index < 0 && key.IsDefined(typeof(ProtoContractAttribute), false))
		{
			_types.Add(key);
			index = _types.Count - 1;
		}
		return index;
	}

	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		Type type = _types[key];
		if (type == typeof(ProtoDatabase))
		{
			return ReadProtoDatabase(source, (ProtoDatabase)value);
		}
		Type root = RootOf(type);
		MethodInfo reader = root == type ? ReaderFor(type) : null;
		return reader != null ? reader.Invoke(null, new[] { source, value }) : ReadLevel(source, value, root);
	}

	/// <summary>Writes the value through the attribute model.</summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		var fields = new CapturedFields();
		using (var stream = new MemoryStream())
		{
			AttributeModel.Serialize(stream, value);
			IExtension extension = ((IExtensible)fields).GetExtensionObject(true);
			Stream append = extension.BeginAppend();
			stream.Position = 0;
			stream.CopyTo(append);
			extension.EndAppend(append, true);
		}
		ProtoWriter.AppendExtensionData(fields, dest);
	}

	/// <summary>The database is a map of id to data: entries of field 1 with the id as 1 and the data as 2.</summary>
	private static ProtoDatabase ReadProtoDatabase(ProtoReader reader, ProtoDatabase retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoDatabase();
		}
		if (retval.datas == null)
		{
			retval.datas = new Dictionary<string, ProtoData>();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber != 1)
			{
				reader.SkipField();
				continue;
			}
			var token = ProtoReader.StartSubItem(reader);
			string id = null;
			ProtoData data = null;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				if (fieldNumber == 1)
				{
					id = reader.ReadString();
				}
				else if (fieldNumber == 2)
				{
					var dataToken = ProtoReader.StartSubItem(reader);
					data = (ProtoData)ReadLevel(reader, null, typeof(ProtoData));
					ProtoReader.EndSubItem(dataToken, reader);
				}
				else
				{
					reader.SkipField();
				}
			}
			ProtoReader.EndSubItem(token, reader);
			retval.datas[id] = data;
		}
		return retval;
	}

	/// <summary>
	/// Reads the fields of one level of a type's message into value: a subtype's field is read by
	/// that subtype's Read… method (or, lacking one, as the next level down), and the level's own
	/// fields are handed to the attribute model.
	/// </summary>
	private static object ReadLevel(ProtoReader reader, object value, Type level)
	{
		var fields = new CapturedFields();
		bool captured = false;
		Dictionary<int, Type> subtypes;
		s_subtypes.TryGetValue(level, out subtypes);
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			Type subtype;
			if (subtypes != null && subtypes.TryGetValue(fieldNumber, out subtype))
			{
				if (value == null || !subtype.IsInstanceOfType(value))
				{
					value = Construct(subtype);
				}
				var token = ProtoReader.StartSubItem(reader);
				MethodInfo subtypeReader = ReaderFor(subtype);
				value = subtypeReader != null ? subtypeReader.Invoke(null, new[] { reader, value }) : ReadLevel(reader, value, subtype);
				ProtoReader.EndSubItem(token, reader);
			}
			else
			{
				reader.AppendExtensionData(fields);
				captured = true;
			}
		}
		if (value == null)
		{
			value = Construct(level);
		}
		return captured ? MergeLevel(value, level, fields) : value;
	}

	/// <summary>
	/// Puts the level's fields back inside the fields of the subtype tags above it, up to the root,
	/// so that the attribute model reads them into value at the right level.
	/// </summary>
	private static object MergeLevel(object value, Type level, CapturedFields fields)
	{
		IExtension extension = ((IExtensible)fields).GetExtensionObject(false);
		byte[] message;
		using (var bytes = new MemoryStream())
		{
			Stream query = extension.BeginQuery();
			query.CopyTo(bytes);
			extension.EndQuery(query);
			message = bytes.ToArray();
		}
		Type type = level;
		KeyValuePair<Type, int> parent;
		while (s_bases.TryGetValue(type, out parent))
		{
			message = WrapInField(parent.Value, message);
			type = parent.Key;
		}
		using (var stream = new MemoryStream(message))
		{
			return AttributeModel.Deserialize(stream, value, type);
		}
	}

	private static byte[] WrapInField(int fieldNumber, byte[] message)
	{
		using (var stream = new MemoryStream())
		{
			WriteVarint(stream, ((ulong)fieldNumber << 3) | 2);
			WriteVarint(stream, (ulong)message.Length);
			stream.Write(message, 0, message.Length);
			return stream.ToArray();
		}
	}

	private static void WriteVarint(Stream stream, ulong value)
	{
		do
		{
			byte b = (byte)(value & 0x7F);
			value >>= 7;
			stream.WriteByte(value != 0 ? (byte)(b | 0x80) : b);
		}
		while (value != 0);
	}

	private static T ReadFromRoot<T>(ProtoReader reader, T retval) where T : class
	{
		return (T)ReadLevel(reader, retval, RootOf(typeof(T)));
	}

	private static ProtoEventV2 ReadProtoEventV2(ProtoReader reader, ProtoEventV2 retval = null)
	{
		return (ProtoEventV2)ReadLevel(reader, retval, typeof(ProtoEventV2));
	}

	private static ProtoExpression ReadProtoExpression(ProtoReader reader, ProtoExpression retval = null)
	{
		return ReadFromRoot(reader, retval);
	}

	private static ProtoEventV2GemTab ReadProtoEventV2GemTab(ProtoReader reader, ProtoEventV2GemTab retval = null)
	{
		return ReadFromRoot(reader, retval);
	}

	private static ProtoEventV2BonusQuest ReadProtoEventV2BonusQuest(ProtoReader reader, ProtoEventV2BonusQuest retval = null)
	{
		return ReadFromRoot(reader, retval);
	}

	private static ProtoEventV2TempBuilding ReadProtoEventV2TempBuilding(ProtoReader reader, ProtoEventV2TempBuilding retval = null)
	{
		return ReadFromRoot(reader, retval);
	}

	[ReadsFromRoot]
	private static ProtoLeaderboard ReadProtoLeaderboard(ProtoReader reader, ProtoLeaderboard retval = null)
	{
		return ReadFromRoot(reader, retval);
	}

	[ReadsFromRoot]
	private static ProtoleaderRewards ReadProtoleaderRewards(ProtoReader reader, ProtoleaderRewards retval = null)
	{
		return ReadFromRoot(reader, retval);
	}

	[ReadsFromRoot]
	private static Protoleaderthreshold ReadProtoleaderthreshold(ProtoReader reader, Protoleaderthreshold retval = null)
	{
		return ReadFromRoot(reader, retval);
	}

	private static ProtoEventV2State ReadProtoEventV2State(ProtoReader reader)
	{
		return (ProtoEventV2State)reader.ReadInt32();
	}

	private static Connect4OfferState ReadConnect4OfferState(ProtoReader reader)
	{
		return (Connect4OfferState)reader.ReadInt32();
	}

	private static float ReadFloat(ProtoReader reader)
	{
		return reader.ReadSingle();
	}

	/// <summary>
	/// Marks a reader of a data type that other messages hold as a member: it starts at the root of
	/// the type's hierarchy, so it does not read the type's own level.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	private sealed class ReadsFromRootAttribute : Attribute
	{
	}

	/// <summary>Holds fields copied from the wire as they are.</summary>
	private sealed class CapturedFields : Extensible
	{
	}
}

public partial class SVProtoSerializer2 : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Builds a ProtoCraftingEventV2 from the reader's current message. It loops over field headers
	/// and assigns each known field by number. When the caller passes an existing instance, the
	/// fields are merged into that instance instead of a new one. This is how the nested 239 and
	/// 237 cases fill one object across several wrapping layers. Any field absent from the stream
	/// keeps whatever value the instance already held.
	/// </summary>
	private static ProtoCraftingEventV2 ReadProtoCraftingEventV2(ProtoBuf.ProtoReader reader, ProtoCraftingEventV2 retval = null)
	{
		// Null means a new object is wanted. A non-null instance is filled in place and is also
		// the value returned at the end.
		if (retval == null)
		{
			retval = new ProtoCraftingEventV2();
		}
		int fieldNumber;
		// ReadFieldHeader yields 0 once the current message or enclosing sub-item is used up. The
		// loop therefore stops at the boundary set by the caller's StartSubItem instead of running
		// into the parent's fields. Headers may arrive in any order, because each one is
		// dispatched on its own.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				// Field 239 wraps another layer of this same type. The recursive call receives
				// retval, so its fields land on the same object. Because retval is non-null, the
				// guard at the top of the nested call creates nothing, and the returned reference
				// is the same instance.
				case 239:
				{
					// StartSubItem bounds the reader to the length-prefixed payload, and
					// EndSubItem with the same token restores the outer bound. Every StartSubItem
					// here is paired with an EndSubItem on the same path. Without that pairing,
					// the outer loop would stay limited to the inner message.
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval = ReadProtoCraftingEventV2(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				// Field 237 is parsed by ReadProtoEventV2 with retval passed in, so it can write
				// onto this same object. The cast through object compiles whatever
				// ReadProtoEventV2's declared return type is. At run time the returned reference
				// must be a ProtoCraftingEventV2, or the cast throws InvalidCastException.
				case 237:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval = (ProtoCraftingEventV2)(object)ReadProtoEventV2(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				// State is read straight from the field, with no sub-item token, unlike the
				// expression fields below. ReadProtoEventV2State therefore consumes the field
				// value itself.
				case 2:
				{
					retval.state = ReadProtoEventV2State(reader);
				}
				break;
				// Fields 3, 4 and 5 each carry a length-delimited expression. Each one is
				// bracketed by its own token, so ReadProtoExpression stops at the end of that
				// payload. A null second argument is passed instead of the current property value.
				case 3:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.startTimestamp = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 4:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.endTimestamp = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 5:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.requirements = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				// If field 6 appears more than once, each occurrence overwrites levelUnlock, so
				// the last value wins. The same holds for every scalar and string field in these
				// readers.
				case 6:
				{
					retval.levelUnlock = reader.ReadInt32();
				}
				break;
				// For a repeated message field, the first element's header has already been
				// consumed by ReadFieldHeader, so the do body runs unconditionally.
				// TryReadFieldHeader(k) then consumes the next header only when its number equals
				// k. Any other header is left for the outer loop. Example: headers 7,7,7,8 yield a
				// three-element gemTabs, and field 8 is then handled by the switch.
				case 7:
				{
					var list = new System.Collections.Generic.List<ProtoEventV2GemTab>(0);
					// k is taken from the header just read, so it equals 7 in this case. It is the
					// number the inner loop must match to keep collecting elements.
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2GemTab(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					// The array is replaced, not appended. With headers 7,7,8,7, gemTabs first
					// becomes a two-element array and is then overwritten by a one-element array.
					// The array is never empty here, because the do body runs at least once.
					retval.gemTabs = list.ToArray();
				}
				break;
				case 8:
				{
					// Strings are read directly from the field, with no sub-item token, since a
					// string is itself a length-delimited value.
					retval.introFTUEQuestId = reader.ReadString();
				}
				break;
				case 9:
				{
					retval.endFTUEQuestId = reader.ReadString();
				}
				break;
				case 10:
				{
					// Works like field 7: a consecutive run of field-10 entries becomes
					// bonusQuests, with each entry parsed inside its own sub-item and a null
					// instance.
					var list = new System.Collections.Generic.List<ProtoEventV2BonusQuest>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2BonusQuest(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.bonusQuests = list.ToArray();
				}
				break;
				case 11:
				{
					retval.experiment = reader.ReadString();
				}
				break;
				case 12:
				{
					// A consecutive run of field-12 entries becomes tempBuildings. A later,
					// separate run of field 12 replaces this array.
					var list = new System.Collections.Generic.List<ProtoEventV2TempBuilding>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2TempBuilding(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.tempBuildings = list.ToArray();
				}
				break;
				// Fields 100 through 104 are independent strings. Any subset may be present, and
				// the others keep their prior values.
				case 100:
				{
					retval.GemDialog = reader.ReadString();
				}
				break;
				case 101:
				{
					retval.RewardDialog = reader.ReadString();
				}
				break;
				case 102:
				{
					retval.CleanupDialog = reader.ReadString();
				}
				break;
				case 103:
				{
					retval.BonusRewardDialog = reader.ReadString();
				}
				break;
				case 104:
				{
					retval.BonusQuestProgressPanel = reader.ReadString();
				}
				break;
				// Field 1000 is specific to this event type. A run of phase messages, each parsed
				// by ReadProtoCraftingEventV2Phase into a new instance, becomes phases in stream
				// order.
				case 1000:
				{
					var list = new System.Collections.Generic.List<ProtoCraftingEventV2Phase>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoCraftingEventV2Phase(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.phases = list.ToArray();
				}
				break;
				case 1001:
				{
					// Fields 1001 and 1002 are plain Int32 values. Field 1003 below is a string,
					// so the three are read with different reader calls.
					retval.lastChanceTimeSeconds = reader.ReadInt32();
				}
				break;
				case 1002:
				{
					retval.lastChanceBuyPrice = reader.ReadInt32();
				}
				break;
				case 1003:
				{
					retval.lastChanceBuyCurrency = reader.ReadString();
				}
				break;
				// Unlisted numbers are skipped with SkipField, including 1 and 13 through 99. Data
				// that carries extra fields therefore still parses. Without the skip, the reader
				// would sit inside the unread value, and the next header read would land in the
				// middle of it.
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		// When a non-null instance was passed in, this is that same instance. Merging callers can
		// therefore use either reference.
		return retval;
	}

	/// <summary>
	/// Parses one crafting phase. It is called per element of field 1000 with a null instance, so
	/// each phase starts as a new object. Field numbers 2 through 4 and 6 through 11 are handled,
	/// and 1 and 5 fall through to SkipField.
	/// </summary>
	private static ProtoCraftingEventV2Phase ReadProtoCraftingEventV2Phase(ProtoBuf.ProtoReader reader, ProtoCraftingEventV2Phase retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoCraftingEventV2Phase();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 2:
				{
					retval.phaseId = reader.ReadString();
				}
				break;
				case 3:
				{
					retval.rewardsLootTableId = reader.ReadString();
				}
				break;
				case 4:
				{
					retval.phaseQuestId = reader.ReadString();
				}
				break;
				// A repeated string field gathers consecutive field-6 entries into
				// subPhaseQuestIds. No sub-item tokens are used. Example: headers 6,6,7 give a
				// two-element array before buyThroughDiscount is read.
				case 6:
				{
					var list = new System.Collections.Generic.List<string>(0);
					int k = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadString());
					} while (reader.TryReadFieldHeader(k));
					retval.subPhaseQuestIds = list.ToArray();
				}
				break;
				case 7:
				{
					// The float goes through the class's ReadFloat helper rather than a
					// ProtoReader method. The same helper is used for both bucket arrays further
					// down.
					retval.buyThroughDiscount = ReadFloat(reader);
				}
				break;
				case 8:
				{
					// adaptiveTuningId in field 8 and the adaptiveTuning message in field 9 are
					// stored separately. Nothing in this reader links the two.
					retval.adaptiveTuningId = reader.ReadString();
				}
				break;
				case 9:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.adaptiveTuning = ReadProtoCraftingEventV2AdaptiveTuning(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				// The unlock expression needs its own sub-item token. unlockPrice in field 11 is a
				// plain Int32 read without one.
				case 10:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.unlockExpression = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 11:
				{
					retval.unlockPrice = reader.ReadInt32();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}

	/// <summary>
	/// Reads the tuning message nested in a phase's field 9. Only field 8 is recognised, into
	/// phaseId. Every other field is skipped, so a message without field 8 leaves phaseId at its
	/// prior value.
	/// </summary>
	private static ProtoCraftingEventV2AdaptiveTuning ReadProtoCraftingEventV2AdaptiveTuning(ProtoBuf.ProtoReader reader, ProtoCraftingEventV2AdaptiveTuning retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoCraftingEventV2AdaptiveTuning();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 8:
				{
					retval.phaseId = reader.ReadString();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a Connect4 event. Fields 2 to 12 and 100 to 104 are handled the same way as in the
	/// crafting event reader. The self-wrapping field here is 246 rather than 239. The
	/// type-specific range 1000 to 1012 holds phases, offer set ids, points and prize-box rewards,
	/// sub-rewards and two extra strings.
	/// </summary>
	private static ProtoConnect4EventV2 ReadProtoConnect4EventV2(ProtoBuf.ProtoReader reader, ProtoConnect4EventV2 retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4EventV2();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				// Field 246 re-enters this reader with the same instance, so fields from the
				// wrapped layer merge onto it.
				case 246:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval = ReadProtoConnect4EventV2(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				// As with the crafting event, the result of ReadProtoEventV2 is cast back. That
				// result must be a ProtoConnect4EventV2 at run time, or the cast throws.
				case 237:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval = (ProtoConnect4EventV2)(object)ReadProtoEventV2(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 2:
				{
					retval.state = ReadProtoEventV2State(reader);
				}
				break;
				case 3:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.startTimestamp = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 4:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.endTimestamp = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 5:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.requirements = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 6:
				{
					retval.levelUnlock = reader.ReadInt32();
				}
				break;
				case 7:
				{
					var list = new System.Collections.Generic.List<ProtoEventV2GemTab>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2GemTab(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.gemTabs = list.ToArray();
				}
				break;
				case 8:
				{
					retval.introFTUEQuestId = reader.ReadString();
				}
				break;
				case 9:
				{
					retval.endFTUEQuestId = reader.ReadString();
				}
				break;
				case 10:
				{
					var list = new System.Collections.Generic.List<ProtoEventV2BonusQuest>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2BonusQuest(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.bonusQuests = list.ToArray();
				}
				break;
				case 11:
				{
					retval.experiment = reader.ReadString();
				}
				break;
				case 12:
				{
					var list = new System.Collections.Generic.List<ProtoEventV2TempBuilding>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2TempBuilding(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.tempBuildings = list.ToArray();
				}
				break;
				case 100:
				{
					retval.GemDialog = reader.ReadString();
				}
				break;
				case 101:
				{
					retval.RewardDialog = reader.ReadString();
				}
				break;
				case 102:
				{
					retval.CleanupDialog = reader.ReadString();
				}
				break;
				case 103:
				{
					retval.BonusRewardDialog = reader.ReadString();
				}
				break;
				case 104:
				{
					retval.BonusQuestProgressPanel = reader.ReadString();
				}
				break;
				// Phases here are parsed by ReadProtoConnect4EventV2Phase, not the crafting phase
				// reader, although both are stored in a field named phases.
				case 1000:
				{
					var list = new System.Collections.Generic.List<ProtoConnect4EventV2Phase>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoConnect4EventV2Phase(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.phases = list.ToArray();
				}
				break;
				// offerSets is a repeated string field. Strings are collected directly while the
				// header number stays 1001.
				case 1001:
				{
					var list = new System.Collections.Generic.List<string>(0);
					int k = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadString());
					} while (reader.TryReadFieldHeader(k));
					retval.offerSets = list.ToArray();
				}
				break;
				case 1002:
				{
					retval.eventPointsItem = reader.ReadString();
				}
				break;
				case 1003:
				{
					retval.OrderBoardDialog = reader.ReadString();
				}
				break;
				// Fields 1004 to 1006 are three separate expressions, each in its own sub-item.
				// The parallel string fields 1007 to 1009 follow without tokens.
				case 1004:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.pointsReward1x = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 1005:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.pointsReward2x = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 1006:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.pointsReward3x = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 1007:
				{
					retval.prizeBoxReward1x = reader.ReadString();
				}
				break;
				case 1008:
				{
					retval.prizeBoxReward2x = reader.ReadString();
				}
				break;
				case 1009:
				{
					retval.prizeBoxReward3x = reader.ReadString();
				}
				break;
				// Each sub-reward is read by ReadProtoConnect4SubReward into a new instance. A
				// consecutive run becomes subRewards in stream order.
				case 1010:
				{
					var list = new System.Collections.Generic.List<ProtoConnect4SubReward>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoConnect4SubReward(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.subRewards = list.ToArray();
				}
				break;
				case 1011:
				{
					retval.sideQuestLine = reader.ReadString();
				}
				break;
				case 1012:
				{
					retval.CleanupDialogWithNoCoin = reader.ReadString();
				}
				break;
				default:
				{
					// Unlisted numbers, such as 1 or 13 through 99, are skipped.
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a sub-reward with three fields: a string id in field 2, an Int32 amount in field 3 and
	/// a string id in field 4. Any other field is skipped.
	/// </summary>
	private static ProtoConnect4SubReward ReadProtoConnect4SubReward(ProtoBuf.ProtoReader reader, ProtoConnect4SubReward retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4SubReward();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 2:
				{
					retval.pointsId = reader.ReadString();
				}
				break;
				case 3:
				{
					retval.pointsAmount = reader.ReadInt32();
				}
				break;
				case 4:
				{
					retval.prizeBoxId = reader.ReadString();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a Connect4 phase. Field 5 is an expression and needs a sub-item token, while fields 2,
	/// 3, 4 and 6 are plain strings. There is no wrapping case, so this reader never recurses.
	/// </summary>
	private static ProtoConnect4EventV2Phase ReadProtoConnect4EventV2Phase(ProtoBuf.ProtoReader reader, ProtoConnect4EventV2Phase retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4EventV2Phase();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 2:
				{
					retval.phaseId = reader.ReadString();
				}
				break;
				case 3:
				{
					retval.rewardsLootTableId = reader.ReadString();
				}
				break;
				case 4:
				{
					retval.phaseQuestId = reader.ReadString();
				}
				break;
				case 5:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.mileStonePoints = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 6:
				{
					retval.MilestoneImage = reader.ReadString();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads an offer set. Field 247 wraps another layer of the same type and merges into the same
	/// instance. There is no case for 237, so no path here leads to ReadProtoEventV2, and field 237
	/// would be skipped.
	/// </summary>
	private static ProtoConnect4OfferSet ReadProtoConnect4OfferSet(ProtoBuf.ProtoReader reader, ProtoConnect4OfferSet retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4OfferSet();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 247:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval = ReadProtoConnect4OfferSet(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 2:
				{
					// minLevel and maxLevel are stored as read. Nothing here checks that minLevel
					// is at most maxLevel.
					retval.minLevel = reader.ReadInt32();
				}
				break;
				case 3:
				{
					retval.maxLevel = reader.ReadInt32();
				}
				break;
				case 4:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.requirements = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 5:
				{
					retval.fastFinishTimeSeconds = reader.ReadInt32();
				}
				break;
				case 6:
				{
					retval.fastFinishBonus = reader.ReadInt32();
				}
				break;
				case 7:
				{
					retval.buyThroughPrice = reader.ReadInt32();
				}
				break;
				// offers and segments are separate repeated message fields. Each is collected only
				// while its own number repeats, so interleaved 10 and 11 headers cause later runs
				// to replace earlier arrays.
				case 10:
				{
					var list = new System.Collections.Generic.List<ProtoConnect4Offer>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoConnect4Offer(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.offers = list.ToArray();
				}
				break;
				case 11:
				{
					var list = new System.Collections.Generic.List<ProtoConnect4Segments>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoConnect4Segments(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.segments = list.ToArray();
				}
				break;
				case 12:
				{
					// priority and phase are plain Int32 values; the last occurrence wins.
					retval.priority = reader.ReadInt32();
				}
				break;
				case 13:
				{
					retval.phase = reader.ReadInt32();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads one offer. Unlike most readers here, field 1 is handled, as the id. The three booleans
	/// use ReadBoolean, so an absent field leaves the prior value.
	/// </summary>
	private static ProtoConnect4Offer ReadProtoConnect4Offer(ProtoBuf.ProtoReader reader, ProtoConnect4Offer retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4Offer();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					retval.id = reader.ReadString();
				}
				break;
				case 2:
				{
					retval.category = reader.ReadString();
				}
				break;
				case 3:
				{
					retval.isJackpot = reader.ReadBoolean();
				}
				break;
				case 4:
				{
					retval.completed = reader.ReadBoolean();
				}
				break;
				case 5:
				{
					retval.disabled = reader.ReadBoolean();
				}
				break;
				case 6:
				{
					// initialState is read straight from the field with no sub-item, as with the
					// event state.
					retval.initialState = ReadConnect4OfferState(reader);
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a category set. Field 297 wraps the same type and merges into the same instance, and
	/// field 10 holds the item list. Fields 1 through 9 and all others are skipped.
	/// </summary>
	private static ProtoConnect4CategorySet ReadProtoConnect4CategorySet(ProtoBuf.ProtoReader reader, ProtoConnect4CategorySet retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4CategorySet();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 297:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval = ReadProtoConnect4CategorySet(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 10:
				{
					var list = new System.Collections.Generic.List<ProtoConnect4CategoryItem>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoConnect4CategoryItem(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.items = list.ToArray();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads one category item. Fields 1, 2, 3 and 5 to 7 are plain strings or Int32 values. Only
	/// field 4, the amount expression, needs a sub-item token.
	/// </summary>
	private static ProtoConnect4CategoryItem ReadProtoConnect4CategoryItem(ProtoBuf.ProtoReader reader, ProtoConnect4CategoryItem retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4CategoryItem();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					retval.id = reader.ReadString();
				}
				break;
				case 2:
				{
					retval.item = reader.ReadString();
				}
				break;
				case 3:
				{
					retval.weight = reader.ReadInt32();
				}
				break;
				case 4:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.amountExp = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 5:
				{
					retval.pointsUnit = reader.ReadInt32();
				}
				break;
				case 6:
				{
					retval.coinsUnit = reader.ReadInt32();
				}
				break;
				case 7:
				{
					retval.xpUnit = reader.ReadInt32();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a segment: a string id and an Int32 level range. No relation between minLevel and
	/// maxLevel is enforced.
	/// </summary>
	private static ProtoConnect4Segments ReadProtoConnect4Segments(ProtoBuf.ProtoReader reader, ProtoConnect4Segments retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoConnect4Segments();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					retval.id = reader.ReadString();
				}
				break;
				case 2:
				{
					retval.minLevel = reader.ReadInt32();
				}
				break;
				case 3:
				{
					retval.maxLevel = reader.ReadInt32();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a leaderboard event. Fields 2 to 12 and 100 to 104 are handled as in the other event
	/// readers, and field 240 wraps the same type. Fields 1000 and 1002 to 1006 hold stages, the
	/// points item id, leaderboards, thresholds, rewards and group buckets. Field 1001 is not
	/// listed and is skipped.
	/// </summary>
	private static ProtoLeaderboardEventV2 ReadProtoLeaderboardEventV2(ProtoBuf.ProtoReader reader, ProtoLeaderboardEventV2 retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoLeaderboardEventV2();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 240:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval = ReadProtoLeaderboardEventV2(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 237:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					// The result is cast back to ProtoLeaderboardEventV2, so ReadProtoEventV2 must
					// return an instance of that type or the cast throws.
					retval = (ProtoLeaderboardEventV2)(object)ReadProtoEventV2(reader, retval);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 2:
				{
					retval.state = ReadProtoEventV2State(reader);
				}
				break;
				case 3:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.startTimestamp = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 4:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.endTimestamp = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 5:
				{
					var token = ProtoBuf.ProtoReader.StartSubItem(reader);
					retval.requirements = ReadProtoExpression(reader, null);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				break;
				case 6:
				{
					retval.levelUnlock = reader.ReadInt32();
				}
				break;
				case 7:
				{
					var list = new System.Collections.Generic.List<ProtoEventV2GemTab>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2GemTab(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.gemTabs = list.ToArray();
				}
				break;
				case 8:
				{
					retval.introFTUEQuestId = reader.ReadString();
				}
				break;
				case 9:
				{
					retval.endFTUEQuestId = reader.ReadString();
				}
				break;
				case 10:
				{
					var list = new System.Collections.Generic.List<ProtoEventV2BonusQuest>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2BonusQuest(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.bonusQuests = list.ToArray();
				}
				break;
				case 11:
				{
					retval.experiment = reader.ReadString();
				}
				break;
				case 12:
				{
					var list = new System.Collections.Generic.List<ProtoEventV2TempBuilding>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoEventV2TempBuilding(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.tempBuildings = list.ToArray();
				}
				break;
				case 100:
				{
					retval.GemDialog = reader.ReadString();
				}
				break;
				case 101:
				{
					retval.RewardDialog = reader.ReadString();
				}
				break;
				case 102:
				{
					retval.CleanupDialog = reader.ReadString();
				}
				break;
				case 103:
				{
					retval.BonusRewardDialog = reader.ReadString();
				}
				break;
				case 104:
				{
					retval.BonusQuestProgressPanel = reader.ReadString();
				}
				break;
				case 1000:
				{
					var list = new System.Collections.Generic.List<ProtoLeaderboardStage>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoLeaderboardStage(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.leaderboardStages = list.ToArray();
				}
				break;
				case 1002:
				{
					retval.eventPointsItemId = reader.ReadString();
				}
				break;
				case 1003:
				{
					var list = new System.Collections.Generic.List<ProtoLeaderboard>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoLeaderboard(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.leaderboards = list.ToArray();
				}
				break;
				// Protoleaderthreshold and ProtoleaderRewards keep the lower-case spelling of
				// their types. A consecutive run of each field builds its own array.
				case 1004:
				{
					var list = new System.Collections.Generic.List<Protoleaderthreshold>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoleaderthreshold(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.leaderThreshold = list.ToArray();
				}
				break;
				case 1005:
				{
					var list = new System.Collections.Generic.List<ProtoleaderRewards>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoleaderRewards(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.leaderRewards = list.ToArray();
				}
				break;
				// Each group bucket is parsed by ReadProtoLeaderboardGroupBuckets, shown below,
				// into a new instance.
				case 1006:
				{
					var list = new System.Collections.Generic.List<ProtoLeaderboardGroupBuckets>(0);
					int k = reader.FieldNumber;
					do
					{
						var token = ProtoBuf.ProtoReader.StartSubItem(reader);
						list.Add(ReadProtoLeaderboardGroupBuckets(reader, null));
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					} while (reader.TryReadFieldHeader(k));
					retval.groupBuckets = list.ToArray();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a stage with two string fields, 2 and 3. Any other field is skipped.
	/// </summary>
	private static ProtoLeaderboardStage ReadProtoLeaderboardStage(ProtoBuf.ProtoReader reader, ProtoLeaderboardStage retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoLeaderboardStage();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 2:
				{
					retval.leaderboardId = reader.ReadString();
				}
				break;
				case 3:
				{
					retval.introFTUEQuestId = reader.ReadString();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
	/// <summary>
	/// Reads a level-bounded bucket entry. Fields 4 and 5 are two separate float lists. Example:
	/// headers 4,4,5,4 set BucketArray to two floats and BucketArray1 to one float. The final 4
	/// then replaces BucketArray with a one-element array.
	/// </summary>
	private static ProtoLeaderboardGroupBuckets ReadProtoLeaderboardGroupBuckets(ProtoBuf.ProtoReader reader, ProtoLeaderboardGroupBuckets retval = null)
	{
		if (retval == null)
		{
			retval = new ProtoLeaderboardGroupBuckets();
		}
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 2:
				{
					retval.levelMin = reader.ReadInt32();
				}
				break;
				case 3:
				{
					retval.levelMax = reader.ReadInt32();
				}
				break;
				case 4:
				{
					var list = new System.Collections.Generic.List<float>(0);
					int k = reader.FieldNumber;
					do
					{
						// Floats are read one per header through ReadFloat. Each loop pass
						// consumes exactly one value before checking for another header with the
						// same number.
						list.Add(ReadFloat(reader));
					} while (reader.TryReadFieldHeader(k));
					retval.BucketArray = list.ToArray();
				}
				break;
				case 5:
				{
					var list = new System.Collections.Generic.List<float>(0);
					int k = reader.FieldNumber;
					do
					{
						list.Add(ReadFloat(reader));
					} while (reader.TryReadFieldHeader(k));
					retval.BucketArray1 = list.ToArray();
				}
				break;
				default:
				{
					reader.SkipField();
				}
				break;
			}
		}
		return retval;
	}
}

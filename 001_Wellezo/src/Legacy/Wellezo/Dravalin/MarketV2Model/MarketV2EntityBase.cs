using System.Collections.Generic;
using System.Linq;

namespace Legacy.Wellezo.Dravalin.MarketV2Model
{
	/// <summary>
	/// What a market item holds (a gift, an invite reward): its subclass reads and writes its own
	/// fields of the item's entity data; the tags are kept here.
	/// </summary>
	public abstract class MarketV2EntityBase
	{
		private const string KEY_TAGS = "tags";

		protected MarketDataModel _parentItem;

		protected MarketV2EntityBase()
		{
		}

		protected MarketV2EntityBase(MarketDataModel parentItem)
		{
			_parentItem = parentItem;
		}

		/// <summary>The market item that holds this entity; null for one made here to be sent.</summary>
		public MarketDataModel ParentItem
		{
			get { return _parentItem; }
		}

		public List<string> Tags { get; private set; }

		/// <summary>Links the entity to the market item that holds it.</summary>
		public void SetParentItem(MarketDataModel parentItem)
		{
			_parentItem = parentItem;
		}

		public bool LoadJson(Dictionary<string, object> dict)
		{
			return LoadFromDict(dict);
		}

		public void SetTags(List<string> tags)
		{
			Tags = new List<string>(tags);
		}

		/// <summary>The tags joined by commas, as tracking takes them.</summary>
		public string GetTagString()
		{
			return Tags == null ? string.Empty : string.Join(",", Tags);
		}

		/// <summary>The first tag that starts with the prefix, or null.</summary>
		public string GetTagWithPrefix(string prefix)
		{
			return Tags == null ? null : Tags.FirstOrDefault(t => t != null && t.StartsWith(prefix));
		}

		/// <summary>Reads the tags and the subclass's fields from the item's entity data.</summary>
		public bool LoadFromDict(Dictionary<string, object> dict)
		{
			object tags;
			if (dict != null && dict.TryGetValue(KEY_TAGS, out tags) && tags is List<object> list)
			{
				SetTags(list.Select(t => t as string).ToList());
			}
			return LoadEntityFromDict(dict);
		}

		public Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			if (Tags != null)
			{
				dict[KEY_TAGS] = Tags;
			}
			SaveEntityToDict(dict);
			return dict;
		}

		protected abstract bool LoadEntityFromDict(Dictionary<string, object> dict);

		protected abstract void SaveEntityToDict(Dictionary<string, object> dict);
	}
}

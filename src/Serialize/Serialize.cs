/*
 * Holds a Unity-serializable list of key/value entries. On the first GetTable call it builds a
 * dictionary from that list and caches it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Serialize
{
	[System.Serializable]
	public class TableBase<TKey, TValue, Type> where Type : KeyAndValue<TKey, TValue>
	{
		[UnityEngine.SerializeField]
			private List<Type> list;

		private Dictionary<TKey, TValue> table;

	public Dictionary<TKey, TValue> GetTable()
		{
			// Built only once, so later edits to the list do not reach the cached dictionary.
			if (table == null) {
				table = ConvertListToDictionary(list);
			}
			return table;
		}

		public List<Type> GetList(){
			return list;
		}

		private static Dictionary<TKey, TValue> ConvertListToDictionary(List<Type> list)
		{
			Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
			foreach (KeyAndValue<TKey, TValue> keyAndValue in list)
			{
				// Dictionary.Add throws on a duplicate key, so every entry in the list needs a
				// distinct key.
				dictionary.Add(keyAndValue.Key, keyAndValue.Value);
			}
			return dictionary;
		}
	}

	[System.Serializable]
	public class KeyAndValue<TKey, TValue>
	{
		public KeyAndValue(TKey key, TValue value)
		{
			Key = key;
			Value = value;
		}

		public KeyAndValue(KeyValuePair<TKey, TValue> pair)
		{
			Key = pair.Key;
			Value = pair.Value;
		}

		public TKey Key;
		public TValue Value;
	}
}

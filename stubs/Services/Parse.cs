// Stand-in for the Parse cloud store: an in-process table that stores the objects saved and
// answers queries on them; tasks end on a worker thread as the real client's do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		static readonly List<ParseObject> table = new List<ParseObject>();
		static int nextId;
		readonly string className;
		Dictionary<string, object> data = new Dictionary<string, object>();

		public ParseObject(string className) { this.className = className; }

		public string ObjectId { get; private set; }
		public DateTime? CreatedAt { get; private set; }
		public DateTime? UpdatedAt { get; private set; }

		public object this[string key]
		{
			get { return data[key]; }
			set { lock (data) data[key] = value; }
		}

		public T Get<T>(string key)
		{
			object v;
			lock (data) v = data[key];
			if (typeof(T) == typeof(IList<string>)) return (T)(object)((System.Collections.IEnumerable)v).Cast<object>().Select(o => o.ToString()).ToList();
			if (v is T t) return t;
			return (T)Convert.ChangeType(v, typeof(T));
		}

		public void AddRangeToList<T>(string key, IEnumerable<T> values)
		{
			lock (data)
			{
				List<object> list = data.TryGetValue(key, out object v) ? ((System.Collections.IEnumerable)v).Cast<object>().ToList() : new List<object>();
				list.AddRange(values.Cast<object>());
				data[key] = list;
			}
		}

		public Task SaveAsync()
		{
			return Task.Run(() =>
			{
				lock (table)
				{
					DateTime now = DateTime.Now;
					if (ObjectId == null) { ObjectId = "obj" + (++nextId); CreatedAt = now; }
					UpdatedAt = now;
					table.RemoveAll(o => o.ObjectId == ObjectId);
					table.Add(Copy());
				}
			});
		}

		ParseObject Copy()
		{
			lock (data) return new ParseObject(className) { ObjectId = ObjectId, CreatedAt = CreatedAt, UpdatedAt = UpdatedAt, data = new Dictionary<string, object>(data) };
		}

		public static ParseQuery<ParseObject> GetQuery(string className) { return new ParseQuery<ParseObject>(className, o => true); }

		internal static List<ParseObject> Find(string className, Func<ParseObject, bool> filter)
		{
			lock (table) return table.Where(o => o.className == className && filter(o)).Select(o => o.Copy()).ToList();
		}

		/// <summary>
		/// Values match only by object.Equals, so an array field never matches one of its items,
		/// unlike Parse, where equality on an array key matches arrays that contain the value.
		/// </summary>
		internal bool Has(string key, object value) { lock (data) return data.TryGetValue(key, out object v) && Equals(v, value); }
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly Func<ParseObject, bool> filter;
		internal ParseQuery(string className, Func<ParseObject, bool> filter) { this.className = className; this.filter = filter; }

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			return new ParseQuery<T>(className, o => filter(o) && o.Has(key, value));
		}

		/// <summary>
		/// Every match is returned with no limit, whereas a real Parse query stops at 100 results
		/// by default.
		/// </summary>
		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.Run(() => ParseObject.Find(className, filter).Cast<T>());
		}
	}
}

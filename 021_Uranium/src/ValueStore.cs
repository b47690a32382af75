/*
 * Stores per-item overrides of bindings, each keyed by prefix and name, in a map from item to
 * entries. Each map slot holds either a single IBinding or an ImmutableList of them. Writers build
 * the new map locally under runningProgramMappingsLock and then assign it to the field. Readers
 * copy the field once and work on that copy. Lookups check stored bindings before the entries from
 * GetBaseEntries. Enumeration yields base entries that no stored binding shadows, then the stored
 * bindings that have a value. The map is built with a comparison delegate that orders items by
 * hash code, then by name for NamedType, then by the order in codeUnitIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using HashCollisionResolver =
System.Func
<IProcessable, IProcessable, int>;

internal class ValueStore
	: CacheBase
{

	#region Map caching logic
	/// <summary>
	/// Written only under runningProgramMappingsLock by assigning a locally built map; readers take
	/// the field once, without the lock, as a snapshot.
	/// </summary>
	private ImmutableMap<IProcessable, Object> runningProgramMappings;
	private Object runningProgramMappingsLock = new Object();

	/// <summary>
	/// Holds items in the order the comparer recorded them as a final tie-breaker; updated under
	/// codeUnitIdsLock but scanned without it.
	/// </summary>
	private ImmutableList<IProcessable> codeUnitIds = ImmutableList<IProcessable>.oef();
	private Object codeUnitIdsLock = new Object();

	public ValueStore()
	{
		runningProgramMappings =
			ImmutableMap<IProcessable, Object>.psw(

			(HashCollisionResolver)
			( (left, right) =>
			{
				if (left == right)
				{
					return 0; // Equality check is very fast
				}

				// Hash codes decide most comparisons; for example, hashes 5 and 9 give -1. The
				// later steps only break hash ties.
				int leftHash = left.GetHashCode(), rightHash = right.GetHashCode();
				if (leftHash < rightHash)
				{
					return -1;
				}
				else if (leftHash > rightHash)
				{
					return 1;
				}

				// On equal hashes, a NamedType sorts after any other item, and two NamedTypes are
				// ordered by ordinal Name comparison.
				if (left is NamedType)
				{
					var namedLeft = (NamedType)left;

					if (right is NamedType)
					{
						var namedRight = (NamedType)right;

						int comparison = String.Compare(
							namedLeft.Name, namedRight.Name,
							StringComparison.Ordinal);

						if (comparison != 0)
						{
							return comparison;
						}
					}
					else
					{
						return 1;
					}
				}
				else
				{
					if (right is NamedType)
					{
						return -1;
					}
				}

				// Last resort: whichever of the two appears first in codeUnitIds is the greater.
				// If neither appears, left is recorded under the lock and the scan repeats.
				while (true)
				{
					foreach (var knownId in codeUnitIds)
					{
						if (knownId == left)
						{
							return 1;
						}

						if (knownId == right)
						{
							return -1;
						}
					}

					lock (codeUnitIdsLock)
					{
						codeUnitIds = codeUnitIds.__n227341babed3e57551dfea5e(left);
					}
				}
			} ));
	}
	#endregion

	public System.Collections.Generic.IEnumerable<IBinding> __nb952621d3ec84efdef1e3172(IProcessable item)
	{
		// One snapshot serves the whole lazy enumeration, so a concurrent SetValue does not change
		// what a running iteration sees.
		var snapshot = runningProgramMappings;

		var codeUnit = GetBaseEntries(item);
		object codeUnitValues = GetStoredEntries(item, snapshot);
		if (codeUnit != null)
		{
			foreach (var value in codeUnit)
			{
				// A base entry with a stored binding of the same prefix and name is skipped. That
				// stored binding comes out in the second loop if it has a value.
				if (ContainsPair(value.__nb1610a328aa2b86a773bfae6(), value.Name,
					codeUnitValues))
				{
					continue;
				}
				yield return value;
			}
		}

		foreach (var value in EnumeratePairs(codeUnitValues))
		{
			yield return value;
		}
	}

	public void SetValue(IProcessable item, string scope, string name, object value)
	{
		lock (runningProgramMappingsLock)
		{
			var tempMap = runningProgramMappings;

			SetMapping(item, scope, name, value, ref tempMap);

			runningProgramMappings = tempMap;
		}
	}

	/// <summary>
	/// All requests are applied to one local map and published in one assignment, so readers see
	/// either none or all of them.
	/// </summary>
	public void SetValues(System.Collections.Generic.IEnumerable<ISourceItem> changeRequests)
	{
		lock (runningProgramMappingsLock)
		{
			var tempMap = runningProgramMappings;

			foreach (var changeRequest in changeRequests)
			{
				SetMapping(changeRequest.__na57a233bf20317bd5dd2a0c9(),
					changeRequest.__nef44890185783b8c641c4e8f(),
					changeRequest.Name, changeRequest.__n1436bfd46935b401f30abf87(),
						ref tempMap);
			}

			runningProgramMappings = tempMap;
		}
	}

	public object GetValue(IProcessable item, string scope, string name)
	{
		var tempMap = runningProgramMappings;

		return LookupValue(item, scope, name, tempMap);
	}

	public object[] GetValues(IEnumerable<ISourceItem> changeRequests)
	{
		var tempMap = runningProgramMappings;

		// changeRequests is enumerated twice, once to size the array and once to fill it. Results
		// keep request order and all come from one snapshot.
		var values = new object[changeRequests.Count()];
		int i = 0;
		foreach (var changeRequest in changeRequests)
		{
			values[i++] = LookupValue(
				changeRequest.__na57a233bf20317bd5dd2a0c9(), changeRequest.__nef44890185783b8c641c4e8f(),
					changeRequest.Name, tempMap);
		}
		return values;
	}

	/// <summary>
	/// The default has no base entries, so lookups and enumeration see only stored bindings;
	/// subclasses can supply them.
	/// </summary>
	protected virtual System.Collections.Generic.IEnumerable<IBinding> GetBaseEntries(IProcessable item)
	{
		return null;
	}

	#region Declaration-mapping helper methods
	private static void AddMapping(IEnumerable<IBinding> codeUnit,
		ref object items, string prefix, string name, object value)
	{
		// A null value with no matching base entry has nothing to mask, so any stored binding for
		// it is simply dropped.
		if (value == null
			&& !(codeUnit != null
			&& codeUnit.Any(pv => pv.__nb1610a328aa2b86a773bfae6() == prefix && pv.Name == name)))
		{
			// When there's no existing definition to be cleared and the value
			// doesn't hold anything, no need to list it in the mapping.
			RemoveMapping(ref items, prefix, name);
			return;
		}

		// Under the prefix decoded here, a value may only be a ValueMarker or null; anything else
		// throws with the value's type name.
		if (prefix == StringDecoder.GetString(-681983492))
		{
			if (value != null && !(value is ValueMarker))
			{
				throw new InvalidOperationException(ErrorMessages.ajhz(value.GetType().Name));
			}
		}

		// When a base entry exists, a null value still produces a value-less binding that masks
		// it. LookupValue then returns null, and EnumeratePairs skips that binding.
		IBinding newPair = value != null ? new BasicBinding(prefix, name, value) : new BasicBinding(prefix, name);

		if (items == null)
		{
			items = newPair;
		}
		else
		{
			var items2 = items as IBinding;
			if (items2 != null)
			{
				if (items2.__nb1610a328aa2b86a773bfae6() == prefix && items2.Name == name)
				{
					// Overwrite one existing pair
					items = newPair;
				}
				else
				{
					// Create a list with both pairs when no overwriting is needed
					items = ImmutableList<IBinding>.oef()
						.__n227341babed3e57551dfea5e(items2).__n227341babed3e57551dfea5e(newPair);
				}
			}
			else
			{
				// At most one earlier match is removed before the new binding is appended, so each
				// prefix and name pair stays unique in the list.
				var items3 = (ImmutableList<IBinding>)items;
				for (int i = 0; i < items3.Count; i++)
				{
					var item = items3.oee(i);
					if (item.__nb1610a328aa2b86a773bfae6() == prefix && item.Name == name)
					{
						// One place to remove existing mapping
						items3 = items3.oeg(i);
						break;
					}
				}

				items = items3.__n227341babed3e57551dfea5e(newPair);
			}
		}
	}

	/// <summary>
	/// Handles both storage shapes and returns null when no binding matches the prefix and name.
	/// </summary>
	private static IBinding FindPair(object items, string prefix, string name)
	{
		if (items != null)
		{
			var singlePair = items as IBinding;
			if (singlePair != null)
			{
				if (singlePair.__nb1610a328aa2b86a773bfae6() == prefix && singlePair.Name == name)
				{
					return singlePair;
				}
			}
			else
			{
				var pairList = (ImmutableList<IBinding>)items;
				return pairList.FirstOrDefault(
					pair => pair.__nb1610a328aa2b86a773bfae6() == prefix && pair.Name == name);
			}
		}

		return null;
	}

	/// <summary>
	/// A matching single binding leaves the slot null. Removing from a list collapses it to the
	/// lone remaining binding when only one is left.
	/// </summary>
	private static void RemoveMapping(ref object items, string codePartType, string mappingName)
	{
		if (items != null)
		{
			var item = items as IBinding;
			if (item != null)
			{
				if (item.__nb1610a328aa2b86a773bfae6() == codePartType && item.Name == mappingName)
				{
					items = null;
				}
			}
			else
			{
				var itemList = (ImmutableList<IBinding>)items;
				for (int i = 0; i < itemList.Count; i++)
				{
					var it = itemList.oee(i);
					if (it.__nb1610a328aa2b86a773bfae6() == codePartType && it.Name == mappingName)
					{
						itemList = itemList.oeg(i);
						if (itemList.Count == 1)
						{
							items = itemList.Single();
						}
						else
						{
							items = itemList;
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Bindings with a null value act only as masks over base entries, so they are never yielded.
	/// </summary>
	private static IEnumerable<IBinding> EnumeratePairs(object source)
	{
		if (source == null)
		{
			yield break;
		}

		var singlePair = source as IBinding;
		if (singlePair != null)
		{
			if (singlePair.__nb494c23943f66ecd9bf4c3a4() != null)
			{
				yield return singlePair;
			}
		}
		else
		{
			var pairList = (ImmutableList<IBinding>)source;
			foreach (var pair in pairList)
			{
				if (pair.__nb494c23943f66ecd9bf4c3a4() != null)
				{
					yield return pair;
				}
			}
		}
	}

	private static bool ContainsPair(
		string prefix,
		string name,
		object items)
	{
		return (FindPair(items, prefix, name) != null);
	}

	private static object GetStoredEntries(IProcessable item, ImmutableMap<IProcessable, object> map)
	{
		object storedEntries;
		map.__n8dd970089975e4acb17a534e(item, out storedEntries);
		return storedEntries;
	}

	/// <summary>
	/// The map is replaced only when AddMapping produced a different entries object, so removing an
	/// absent binding leaves the map as it was.
	/// </summary>
	private void SetMapping(IProcessable item, string prefix, string name, object value, ref ImmutableMap<IProcessable, object> map)
	{
		var entries = GetStoredEntries(item, map);
		var previousEntries = entries;
		AddMapping(GetBaseEntries(item),
			ref entries, prefix, name, value);
		if (entries != previousEntries)
		{
			map = map.__n4721367c899531e77270eb6d(item, entries);
		}
	}

	private object LookupValue(IProcessable item, string prefix, string name, ImmutableMap<IProcessable, object> map)
	{
		// A stored binding wins even when its value is null, which is how a masked base entry
		// reads as null.
		var storedPair = FindPair(GetStoredEntries(item, map), prefix, name);
		if (storedPair != null)
		{
			return storedPair.__nb494c23943f66ecd9bf4c3a4();
		}
		var codeUnit = GetBaseEntries(item);
		if (codeUnit != null)
		{
			foreach (var pair in codeUnit)
			{
				if (pair.__nb1610a328aa2b86a773bfae6() == prefix && pair.Name == name)
				{
					return pair.__nb494c23943f66ecd9bf4c3a4();
				}
			}
		}

		return null;
	}
	#endregion
}

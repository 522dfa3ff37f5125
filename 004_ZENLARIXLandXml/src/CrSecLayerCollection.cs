namespace ZENLARIX.LandXml
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	///
	///<para> Collection of <c>SortedLists</c> where each <c>SortedList</c> corresponds to one 
	///any one of the layers. Each list is sorted by the chainage at which
	///the layer occurs.</para>
	///
	///<para> Use indexer on the collection to retrieve the <c>SortedList</c> containing
	///the given layer's instances. Simply call the method Values on the obtained
	///<c>SortedList</c> to get (<c>Double</c>, <see cref="CrLayer"/>) pairs corresponding
	///to the chainage and the layer instance.</para>
	///
	///Example:
	///<p>
	///		SortedList slist = (SortedList)this.CrLayerCollection[aLayerName];
	///		foreach (CrLayer iCrLayer in slist.Values)
	///		{
	///		}
	/// </p>
	///
	public class CrSecLayerCollection : KeyedCollection<string, SortedList<double, CrLayer>>
	{
		///
		///Populate the collection using data from the supplied XmlCrossSects instance.
		///
		public CrSecLayerCollection(XmlCrossSects crossSections) : base(null, -1)
		{
			// construct SortedList for each layer and add them to the collection
			foreach (CrChainage chainage in crossSections.ChainageCollection)
			{
				foreach (CrLayer layer in chainage.CrLayerCollection)
				{ 
					if (Contains(layer.Name))
					{ 
						// layer name already exists, add the chainage and layer instance to sorted list
						this[layer.Name].Add(chainage.Chainage, layer);
					}
					else
					{ 
						// its a fresh layer name, create sorted list and add; then add the sorted
						//  list to the current collection
						SortedList<double, CrLayer> slist = new SortedList<double, CrLayer>(crossSections.ChainageCollection.Count);					
						slist.Add(chainage.Chainage, layer);
						Add (slist);
					}
				}
			}
		}

		///
		///Get the name of the specified layer. Overloaded method.
		///
		protected override string GetKeyForItem(SortedList<double, CrLayer> item)
		{
			// The key is the name of the first layer in the list. Every list is added with one
			// entry, so index 0 always exists.
			return item.Values[0].Name;
		}
	}
}

// Stand-in for the card categories mod (CardChoiceSpawnUniqueCardPatch): one CardCategory per name.
using System.Collections.Generic;

namespace CardChoiceSpawnUniqueCardPatch.CustomCategories
{
	/// <summary>
	/// Gives one shared CardCategory per name, creating it on first request.
	/// </summary>
	public class CustomCardCategories
	{
		public static readonly CustomCardCategories instance = new CustomCardCategories();
		private readonly Dictionary<string, CardCategory> categories = new Dictionary<string, CardCategory>();

		public CardCategory CardCategory(string name)
		{
			if (!categories.ContainsKey(name))
			{
				categories[name] = new CardCategory { name = name };
			}
			return categories[name];
		}
	}
}

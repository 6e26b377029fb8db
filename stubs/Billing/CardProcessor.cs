// Stand-in for the card processor behind the real-money screens: it keeps the cards it is given,
// by e-mail, in the services folder, and answers every deposit unpaid. Only a test's own call
// (payNextDeposit) makes one deposit pay.
using System.Collections.Generic;
using System.Linq;

public static class CardProcessor {
	class Cards {
		public Dictionary<string, Dictionary<string, string>> ByEmail = new Dictionary<string, Dictionary<string, string>>();
		public int LastCard;
	}

	internal static bool payNextDeposit;

	// Returns the new card's id.
	public static string AddCard(string email, string fullName, string number, string cvc, string expiry, string type) {
		return ServiceStore.Update<Cards, string>("billing", c => {
			if (!c.ByEmail.ContainsKey(email)) c.ByEmail[email] = new Dictionary<string, string>();
			string id = "card" + (++c.LastCard);
			c.ByEmail[email][id] = number;
			return id;
		});
	}

	// Card id to card number.
	public static Dictionary<string, string> CardsOf(string email) {
		return ServiceStore.Update<Cards, Dictionary<string, string>>("billing", c =>
			c.ByEmail.ContainsKey(email) ? c.ByEmail[email].ToDictionary(p => p.Key, p => p.Value) : new Dictionary<string, string>());
	}

	public static bool Deposit(string email, string cardId, string amount) {
		bool paid = payNextDeposit && CardsOf(email).ContainsKey(cardId);
		payNextDeposit = false;
		return paid;
	}
}

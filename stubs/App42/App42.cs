// Stand-in for the App42 cloud API: user accounts (create, get, list, authenticate) and a JSON
// document store (insert, find by a field, update, delete), kept in the services folder
// (ServiceStore) so that copies of the game on this machine share them. Calls answer at once;
// a failure throws App42Exception.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace com.shephertz.app42.paas.sdk.csharp {

	public class App42Exception : Exception {
		public App42Exception(string message) : base(message) {
		}
	}

	public class ServiceAPI {
		/// <summary>
		/// The keys are ignored in this stub, unlike App42, which sends them with each request to
		/// identify the app.
		/// </summary>
		public ServiceAPI(string apiKey, string secretKey) {
		}

		public user.UserService BuildUserService() {
			return new user.UserService();
		}

		public storage.StorageService BuildStorageService() {
			return new storage.StorageService();
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.customcode {
}

namespace com.shephertz.app42.paas.sdk.csharp.user {

	public class User {
		public string UserName, Email, Password;

		public string GetUserName() { return UserName; }
		public string GetEmail() { return Email; }
	}

	public class UserService {
		class Accounts {
			public Dictionary<string, User> Users = new Dictionary<string, User>();
		}

		public User CreateUser(string userName, string password, string email) {
			return ServiceStore.Update<Accounts, User>("app42-users", a => {
				if (a.Users.ContainsKey(userName)) throw new App42Exception("The request parameters are invalid. User with the name '" + userName + "' already exists.");
				return a.Users[userName] = new User { UserName = userName, Email = email, Password = password };
			});
		}

		public User GetUser(string userName) {
			return ServiceStore.Update<Accounts, User>("app42-users", a => {
				if (!a.Users.ContainsKey(userName)) throw new App42Exception("User by the name '" + userName + "' does not exist.");
				return a.Users[userName];
			});
		}

		public IList<User> GetAllUsers() {
			return ServiceStore.Update<Accounts, List<User>>("app42-users", a => a.Users.Values.ToList());
		}

		public User Authenticate(string userName, string password) {
			User u = GetUser(userName);
			if (u.Password != password) throw new App42Exception("UserName/Password did not match. Authentication Failed.");
			return u;
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.storage {

	// The documents found, each a JSON text.
	public class Storage {
		public List<string> Documents = new List<string>();

		public IList<string> GetJsonDocList() { return Documents; }
	}

	public class StorageService {
		class Store {
			public Dictionary<string, List<string>> Collections = new Dictionary<string, List<string>>();
		}

		static List<string> Collection(Store s, string db, string collection) {
			string key = db + "/" + collection;
			if (!s.Collections.ContainsKey(key)) s.Collections[key] = new List<string>();
			return s.Collections[key];
		}

		static bool Matches(string doc, string key, string value) {
			JsonNode field = JsonNode.Parse(doc)[key];
			return field != null && field.ToString() == value;
		}

		public Storage InsertJSONDocument(string db, string collection, string json) {
			JsonNode.Parse(json);
			ServiceStore.Update<Store, bool>("app42-storage", s => { Collection(s, db, collection).Add(json); return true; });
			return new Storage { Documents = { json } };
		}

		public Storage FindDocumentByKeyValue(string db, string collection, string key, string value) {
			List<string> found = ServiceStore.Update<Store, List<string>>("app42-storage", s => Collection(s, db, collection).Where(d => Matches(d, key, value)).ToList());
			if (found.Count == 0) throw new App42Exception("No document by key '" + key + "' and value '" + value + "' exists.");
			return new Storage { Documents = found };
		}

		public Storage UpdateDocumentByKeyValue(string db, string collection, string key, string value, string json) {
			JsonNode.Parse(json);
			int n = ServiceStore.Update<Store, int>("app42-storage", s => {
				List<string> docs = Collection(s, db, collection);
				int count = 0;
				for (int i = 0; i < docs.Count; i++)
					if (Matches(docs[i], key, value)) { docs[i] = json; count++; }
				return count;
			});
			if (n == 0) throw new App42Exception("No document by key '" + key + "' and value '" + value + "' exists.");
			return new Storage { Documents = { json } };
		}

		public void DeleteDocumentsByKeyValue(string db, string collection, string key, string value) {
			int n = ServiceStore.Update<Store, int>("app42-storage", s => Collection(s, db, collection).RemoveAll(d => Matches(d, key, value)));
			if (n == 0) throw new App42Exception("No document by key '" + key + "' and value '" + value + "' exists.");
		}
	}
}

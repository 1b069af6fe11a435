// Stand-in for the subscriber data service: sign-in, the subscriber's profile and preferences, the
// preference value lists, travel credits, managed travellers and client registration, from the
// subscriber data file.
using System;
using System.Collections.Generic;
using System.Linq;
using TravelService;

namespace TravelServer {
	public class SubscriberDesk {
		readonly Subscribers subs;

		public SubscriberDesk(Subscribers subs) {
			this.subs = subs;
		}

		static TravelServiceStatus Status(string type, string name, string description) {
			return new TravelServiceStatus { StatusType = type, StatusName = name, StatusDescription = description };
		}

		static TravelServiceStatus SignInFailed() {
			return Status("Error", "Authentication", "Invalid user name or password.");
		}

		User SignIn(ServiceRequest r) {
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				throw new FaultException("Invalid user name or password.");
			}
			return u;
		}

		public RegisterClientResponse RegisterClient(RegisterClientRequest r) {
			User u = SignIn(r);
			ClientCharacteristic c = r.clientDetails ?? new ClientCharacteristic();
			Console.WriteLine("Client registered: {0} {1} {2} on {3} ({4})", u.UserName, c.ApplicationType, c.ClientVersion, c.OS, c.Architecture);
			return new RegisterClientResponse();
		}

		public DataServiceRitaPluginPreferencesResponse GetPreferences(DataServiceRitaPluginPreferencesRequest r) {
			DataServiceRitaPluginPreferencesResponse rsp = new DataServiceRitaPluginPreferencesResponse();
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				rsp.Status = SignInFailed();
				return rsp;
			}
			User t = subs.Reachable(u, r.SubscriberId);
			if (t == null) {
				rsp.Status = Status("Error", "Subscriber", "Unknown subscriber " + r.SubscriberId + ".");
				return rsp;
			}
			rsp.Status = Status("Success", "Success", string.Empty);
			rsp.Subscriber = Subscribers.ToSubscriber(t);
			rsp.Preferences = t.Preferences.Select(p => new Preference {
				Id = p.Key, Name = p.Key, Value = p.Value, DisplayName = Display(p.Key, p.Value)
			}).ToArray();
			rsp.Memberships = t.Memberships.Select(m => new TravelServiceMembershipInfo {
				Type = m[0], ProviderCode = m[1], MembershipId = m[2]
			}).ToArray();
			return rsp;
		}

		string Display(string id, string value) {
			foreach (var e in subs.Enums.Where(e => e.Key == id)) {
				foreach (var v in e.Value.Where(v => v.Key == value)) {
					return v.Value;
				}
			}
			return value;
		}

		public DataServiceRitaPluginPreferenceEnumsResponse GetPreferenceEnums(DataServiceRitaPluginPreferenceEnumsRequest r) {
			SignIn(r);
			return new DataServiceRitaPluginPreferenceEnumsResponse {
				EnumValues = subs.Enums.Select(e => new PreferenceEnumItem {
					PreferenceId = e.Key,
					Values = e.Value.Select(v => new PreferenceEnum { Id = e.Key + "." + v.Key, Name = v.Key, Value = v.Value }).ToArray()
				}).ToArray()
			};
		}

		public AvailableCreditsResponse GetAvailableCredits(AvailableCreditsRequest r) {
			AvailableCreditsResponse rsp = new AvailableCreditsResponse();
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				rsp.Status = SignInFailed();
				return rsp;
			}
			List<TravelCredit> credits = new List<TravelCredit>();
			foreach (Subscriber s in r.Travelers ?? new[] { new Subscriber { Email = u.UserName } }) {
				User t = subs.Reachable(u, s.Email);
				if (t == null) {
					rsp.Status = Status("Error", "Subscriber", "Unknown traveler " + s.Email + ".");
					return rsp;
				}
				foreach (CreditInfo c in t.Credits) {
					credits.Add(new TravelCredit {
						Subscriber = Subscribers.ToSubscriber(t),
						CreditProvider = new TravelCreditProviderInfo { VendorCode = c.Vendor },
						TicketNumber = new TravelServiceTicketNumber { Id = c.Ticket, Type = "Air", TravelerId = t.UserName },
						Available = new TravelServiceRate { Amount = c.Amount, AmountSpecified = true, Currency = c.Currency },
						Fees = new[] { new TravelServiceRate { Name = "ChangeFee", Description = "Change fee", Amount = c.Fee, AmountSpecified = true, Currency = c.Currency } },
						FeesApplyPerUse = true, FeesApplyPerUseSpecified = true
					});
				}
			}
			rsp.Status = Status("Success", "Success", string.Empty);
			rsp.Credits = credits.ToArray();
			return rsp;
		}

		public ManagedTravelersResponse GetManagedTravelers(ManagedTravelersRequest r) {
			ManagedTravelersResponse rsp = new ManagedTravelersResponse();
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				rsp.Status = SignInFailed();
				return rsp;
			}
			List<ManagedTravelers> all = new List<ManagedTravelers>();
			foreach (string id in r.TravelArrangerId ?? new[] { u.UserName }) {
				User a = subs.Reachable(u, id);
				if (a == null) {
					rsp.Status = Status("Error", "Subscriber", "Unknown travel arranger " + id + ".");
					return rsp;
				}
				all.Add(new ManagedTravelers {
					Subscribers = a.Manages.Select(m => subs.Find(m)).Where(m => m != null).Select(Subscribers.ToSubscriber).ToArray()
				});
			}
			rsp.Status = Status("Success", "Success", string.Empty);
			rsp.ManagedTravelers = all.ToArray();
			return rsp;
		}
	}
}

// Stand-in for the SOAP end points of the travel, subscriber data and software-upgrade services: reads
// the SOAP 1.1 envelope, picks the operation by the name of the body element (document/literal, bare),
// and reads and writes the messages with XmlSerializer over the proxy's own types (SelvoTix.dll).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelvoTix.SoftwareUpgradeService;
using TravelService;

namespace TravelServer {
	/// <summary>A SOAP fault: the client sees it as the exception of the call.</summary>
	public class FaultException : Exception {
		public FaultException(string message) : base(message) {
		}
	}

	public class Soap {
		public const string Ns = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd";
		const string Env = "http://schemas.xmlsoap.org/soap/envelope/";

		class Operation {
			public Type Request, Response;
			public string ResponseElement;
			public Func<object, Uri, object> Run;
		}

		readonly Dictionary<string, Operation> ops = new Dictionary<string, Operation>();
		readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();
		readonly object sync = new object();

		public Soap(TravelDesk travel, SubscriberDesk subscriber, UpgradeDesk upgrade) {
			Add<TravelServiceCreateEventRequest, TravelServiceResponse>("CreateEvent", r => travel.CreateEvent(r));
			Add<TravelServicePriceEventRequest, TravelServiceResponse>("PriceEvent", r => travel.PriceEvent(r));
			Add<TravelServiceModifyEventRequest, TravelServiceResponse>("ModifyEvent", r => travel.ModifyEvent(r));
			Add<TravelServiceQueryEventRequest, TravelServiceQueryEventResponse>("QueryEvent", r => travel.QueryEvent(r));
			Add<TravelServiceSyncEventRequest, TravelServiceSyncEventResponse>("SynchronizeEvent", r => travel.SynchronizeEvent(r));
			Add<TravelServiceConfirmEventRequest, TravelServiceQueryEventResponse>("ConfirmEvent", r => travel.ConfirmEvent(r));
			Add<TravelServiceDeleteEventRequest, TravelServiceResponse>("DeleteEvent", r => travel.DeleteEvent(r));
			Add<RegisterClientRequest, RegisterClientResponse>("RegisterClient", r => subscriber.RegisterClient(r));
			Add<DataServiceRitaPluginPreferencesRequest, DataServiceRitaPluginPreferencesResponse>("GetRitaPluginPreferences", r => subscriber.GetPreferences(r));
			Add<DataServiceRitaPluginPreferenceEnumsRequest, DataServiceRitaPluginPreferenceEnumsResponse>("GetRitaPluginPreferenceEnums", r => subscriber.GetPreferenceEnums(r));
			Add<AvailableCreditsRequest, AvailableCreditsResponse>("GetAvailableCredits", r => subscriber.GetAvailableCredits(r));
			Add<ManagedTravelersRequest, ManagedTravelersResponse>("GetManagedTravelers", r => subscriber.GetManagedTravelers(r));
			ops["getSoftwareUpdate"] = new Operation {
				Request = typeof(getSoftwareUpdate), Response = typeof(getSoftwareUpdateResponse), ResponseElement = "getSoftwareUpdateResponse",
				Run = (r, url) => upgrade.GetSoftwareUpdate((getSoftwareUpdate)r, url)
			};
		}

		void Add<TReq, TRsp>(string name, Func<TReq, TRsp> run) {
			ops[name + "Request"] = new Operation {
				Request = typeof(TReq), Response = typeof(TRsp), ResponseElement = name + "Response",
				Run = (r, url) => run((TReq)r)
			};
		}

		XmlSerializer Serializer(Type type, string element) {
			lock (serializers) {
				XmlSerializer xs;
				if (!serializers.TryGetValue(element, out xs)) {
					xs = new XmlSerializer(type, new XmlRootAttribute(element) { Namespace = Ns });
					serializers[element] = xs;
				}
				return xs;
			}
		}

		public Response Handle(byte[] body, Uri url) {
			XmlDocument doc = new XmlDocument();
			doc.Load(new MemoryStream(body));
			XmlNamespaceManager nm = new XmlNamespaceManager(doc.NameTable);
			nm.AddNamespace("s", Env);
			XmlElement req = (XmlElement)doc.SelectSingleNode("/s:Envelope/s:Body/*", nm);
			Operation op;
			if (req == null || !ops.TryGetValue(req.LocalName, out op)) {
				return Fault("Client", "Unknown operation " + (req != null ? req.LocalName : "(none)"));
			}
			object result;
			try {
				object request = Serializer(op.Request, req.LocalName).Deserialize(new XmlNodeReader(req));
				// One request at a time: the desks keep their state in memory.
				lock (sync) {
					result = op.Run(request, url);
				}
			} catch (FaultException e) {
				return Fault("Client", e.Message);
			}
			MemoryStream ms = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) })) {
				w.WriteStartElement("soap", "Envelope", Env);
				w.WriteStartElement("soap", "Body", Env);
				Serializer(op.Response, op.ResponseElement).Serialize(w, result);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return new Response { Body = ms.ToArray() };
		}

		static Response Fault(string code, string message) {
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Env + "\"><soap:Body><soap:Fault>" +
				"<faultcode>soap:" + code + "</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message) +
				"</faultstring></soap:Fault></soap:Body></soap:Envelope>";
			return Response.Text(500, "text/xml; charset=utf-8", xml);
		}
	}
}

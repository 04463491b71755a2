// Stand-in for the SP30 card terminal and the card host behind it, so that the dialog can be run and
// tested without the device. It reads no card: the card that the customer presents is a file.
//
// Usage: SP30Terminal.exe <port> <card file>. It listens on 127.0.0.1 and serves one connection at a
// time, one request a connection, reading the card file anew for each request.
//
// Card file: Name=value lines. CardType; Account (reported by its last four digits); Balance (what the
// host approves, in dollars); Signature (the strokes the customer draws, "x,y x,y;x,y ..."); and the
// tags reported in ExtData as <TAG>value</TAG>: PLEntryMode, PLNameOnCard, ExpDate, EDCTYPE,
// SIGNSTATUS, and for a chip card (PLEntryMode 4) TC, TVR, AID, TSI, ATC, APPLAB.
//
// Wire format, plain text, one message a line, fields as Name=value separated by tabs:
//   ECR to terminal: the request's fields, TransType among them (SALE, with Amount in cents, or
//   GETSIGNATURE).
//   Terminal to ECR: a line STATUS=n for each status it reports while the transaction runs (0 ready
//   for card, 1 PIN, 2 signature, 3 online processing, 4 second card), then one line with the
//   response's fields (GETSIGNATURE answers the strokes in Signature).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SP30Terminal
{
	static class Program
	{
		static readonly string[] Tags = { "PLEntryMode", "PLNameOnCard", "ExpDate", "EDCTYPE", "SIGNSTATUS", "TC", "TVR", "AID", "TSI", "ATC", "APPLAB" };
		static readonly Random random = new Random();
		static int refNum;

		static void Main(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("SP30 terminal stand-in listening on 127.0.0.1:" + args[0]);
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					try
					{
						Serve(client.GetStream(), args[1]);
					}
					catch (Exception e)
					{
						Console.WriteLine("Request failed: " + e.Message);
					}
				}
			}
		}

		static void Serve(NetworkStream stream, string cardFile)
		{
			StreamWriter writer = new StreamWriter(stream) { AutoFlush = true };
			Dictionary<string, string> request = Fields(new StreamReader(stream).ReadLine(), '\t');
			Dictionary<string, string> card = Fields(File.ReadAllText(cardFile), '\n');
			Func<string, string> get = name => card.ContainsKey(name) ? card[name] : "";
			Dictionary<string, string> response = new Dictionary<string, string>();
			Console.WriteLine("Request: " + request["TransType"]);

			if (request["TransType"] == "SALE")
			{
				writer.WriteLine("STATUS=0");
				Thread.Sleep(1000); // the customer inserts or swipes the card
				long requested = long.Parse(request["Amount"]);
				long approved = Math.Min(requested, (long)(decimal.Parse(get("Balance"), CultureInfo.InvariantCulture) * 100));
				string account = get("Account");
				response["CardType"] = get("CardType");
				response["BogusAccountNum"] = account.Substring(Math.Max(account.Length - 4, 0));
				response["RequestedAmount"] = requested.ToString();
				if (approved > 0)
				{
					response["ResultCode"] = "000000";
					response["ResultTxt"] = "OK";
					response["Message"] = approved < requested ? "PARTIALLY APPROVED" : "APPROVED";
					response["AuthCode"] = random.Next(100000, 1000000).ToString();
					response["RefNum"] = Interlocked.Increment(ref refNum).ToString();
					response["ApprovedAmount"] = approved.ToString();
					response["ExtData"] = string.Concat(Tags.Where(card.ContainsKey).Select(tag => "<" + tag + ">" + card[tag] + "</" + tag + ">"));
				}
				else
				{
					response["ResultCode"] = "000100";
					response["ResultTxt"] = "DECLINED: NO BALANCE LEFT ON CARD";
					response["Message"] = "DECLINED";
				}
			}
			else if (request["TransType"] == "GETSIGNATURE" && card.ContainsKey("Signature"))
			{
				response["ResultCode"] = "000000";
				response["Signature"] = card["Signature"];
			}
			else
			{
				response["ResultCode"] = "100001";
				response["ResultTxt"] = "NOT SUPPORTED: " + request["TransType"];
			}
			writer.WriteLine(string.Join("\t", response.Select(field => field.Key + "=" + field.Value)));
		}

		static Dictionary<string, string> Fields(string text, char separator)
		{
			return text.Split(separator).Select(field => field.Split(new[] { '=' }, 2)).Where(field => field.Length == 2)
				.ToDictionary(field => field[0].Trim(), field => field[1].Trim());
		}
	}
}

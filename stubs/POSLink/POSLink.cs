// Replacement of the SP30 terminal vendor's POSLink library, which no registry serves. Written for
// this project from the calls in src/dlgPaymentSP30.cs: it holds only the members the dialog uses and
// talks to the terminal over TCP in the plain text format described at the top of
// stubs/SP30Terminal/Program.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace POSLink
{
	public class CommSetting
	{
		public string DestIP { get; set; }
		public string DestPort { get; set; }
		public string TimeOut { get; set; }
		public string CommType { get; set; }
		public string SerialPort { get; set; }
		public string BaudRate { get; set; }
	}

	public class PaymentRequest
	{
		public string TenderType { get; set; }
		public string TransType { get; set; }
		public string Amount { get; set; }
		public string OrigRefNum { get; set; }
		public string InvNum { get; set; }
		public string UserID { get; set; }
		public string PassWord { get; set; }
		public string ClerkID { get; set; }
		public string ServerID { get; set; }
		public string ECRRefNum { get; set; }
		public string PONum { get; set; }
		public string Street { get; set; }
		public string Zip { get; set; }
		public string CssPath { get; set; }
		public string AuthCode { get; set; }

		public string ParseTenderType(string tenderType) { return tenderType.ToUpperInvariant(); }
		public string ParseTransType(string transType) { return transType.ToUpperInvariant(); }
	}

	public class PaymentResponse
	{
		public string ResultCode { get; set; } = "";
		public string ResultTxt { get; set; } = "";
		public string RefNum { get; set; } = "";
		public string RequestedAmount { get; set; } = "";
		public string ApprovedAmount { get; set; } = "";
		public string BogusAccountNum { get; set; } = "";
		public string CardType { get; set; } = "";
		public string Message { get; set; } = "";
		public string ExtData { get; set; } = "";
		public string AuthCode { get; set; } = "";
	}

	public class ManageRequest
	{
		public string TransType { get; set; }
		public string SigSavePath { get; set; }

		public string ParseTransType(string transType) { return transType.ToUpperInvariant(); }

		/// <summary>
		/// Draws the strokes of a signature file ("x,y x,y;x,y ..." as the terminal sends them) in black
		/// on white and writes the picture in the named format. 0 on success, -1 on failure.
		/// </summary>
		public int ConvertSigToPic(string sigFile, string picType, string picFile)
		{
			try
			{
				Point[][] strokes = File.ReadAllText(sigFile).Split(';')
					.Select(stroke => stroke.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
						.Select(point => point.Split(',')).Select(xy => new Point(int.Parse(xy[0]), int.Parse(xy[1]))).ToArray())
					.ToArray();
				ImageFormat format = (ImageFormat)typeof(ImageFormat).GetProperty(picType, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase).GetValue(null);
				using (Bitmap bitmap = new Bitmap(strokes.SelectMany(s => s).Max(p => p.X) + 10, strokes.SelectMany(s => s).Max(p => p.Y) + 10))
				using (Graphics graphics = Graphics.FromImage(bitmap))
				using (FileStream file = new FileStream(picFile, FileMode.Create))
				{
					graphics.Clear(Color.White);
					foreach (Point[] stroke in strokes.Where(s => s.Length > 1))
						graphics.DrawLines(Pens.Black, stroke);
					bitmap.Save(file, format);
				}
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
		}
	}

	public class ManageResponse
	{
		public string ResultCode { get; set; } = "";
		public string SigFileName { get; set; } = "";
	}

	public enum ProcessTransResultCode { OK, TimeOut, ERROR }

	public class ProcessTransResult
	{
		public ProcessTransResultCode Code { get; set; }
		public string Msg { get; set; } = "";
	}

	public class PosLink
	{
		private object request;
		private TcpClient client;
		private int reportedStatus = -1;

		public CommSetting CommSetting { get; set; }
		public PaymentResponse PaymentResponse { get; private set; }
		public ManageResponse ManageResponse { get; private set; }

		public PaymentRequest PaymentRequest
		{
			get { return request as PaymentRequest; }
			set { request = value; }
		}

		public ManageRequest ManageRequest
		{
			get { return request as ManageRequest; }
			set { request = value; }
		}

		/// <summary>
		/// Sends the request assigned last and waits up to CommSetting.TimeOut milliseconds (-1: no
		/// limit) for the terminal's answer, noting the statuses it reports on the way.
		/// </summary>
		public ProcessTransResult ProcessTrans()
		{
			ProcessTransResult result = new ProcessTransResult();
			try
			{
				int timeOut = int.Parse(CommSetting.TimeOut);
				using (client = new TcpClient())
				{
					if (!client.ConnectAsync(CommSetting.DestIP, int.Parse(CommSetting.DestPort)).Wait(timeOut))
						throw new SocketException((int)SocketError.TimedOut);
					client.ReceiveTimeout = Math.Max(timeOut, 0);
					StreamReader reader = new StreamReader(client.GetStream());
					StreamWriter writer = new StreamWriter(client.GetStream());
					writer.WriteLine(string.Join("\t", request.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(request))));
					writer.Flush();

					string line;
					while ((line = reader.ReadLine()) != null && line.StartsWith("STATUS="))
						reportedStatus = int.Parse(line.Substring(7));
					if (line == null)
						throw new IOException("The terminal closed the connection without an answer.");

					Dictionary<string, string> fields = line.Split('\t').Select(f => f.Split(new[] { '=' }, 2)).ToDictionary(f => f[0], f => f[1]);
					if (request is ManageRequest)
					{
						ManageResponse = Fill(new ManageResponse(), fields);
						if (fields.ContainsKey("Signature"))
						{
							ManageResponse.SigFileName = "SIG" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
							File.WriteAllText(Path.Combine(ManageRequest.SigSavePath, ManageResponse.SigFileName), fields["Signature"]);
						}
					}
					else
						PaymentResponse = Fill(new PaymentResponse(), fields);
				}
			}
			catch (Exception e)
			{
				SocketException socketError = e.GetBaseException() as SocketException;
				// A wait that ran out is TimedOut, or WouldBlock for a receive under Mono.
				bool timedOut = socketError != null && (socketError.SocketErrorCode == SocketError.TimedOut || socketError.SocketErrorCode == SocketError.WouldBlock);
				result.Code = timedOut ? ProcessTransResultCode.TimeOut : ProcessTransResultCode.ERROR;
				result.Msg = e.GetBaseException().Message;
			}
			finally
			{
				client = null;
			}
			return result;
		}

		private static T Fill<T>(T response, Dictionary<string, string> fields)
		{
			foreach (PropertyInfo property in typeof(T).GetProperties().Where(p => fields.ContainsKey(p.Name)))
				property.SetValue(response, fields[property.Name]);
			return response;
		}

		/// <summary>
		/// The status the terminal reported during the running transaction and not read yet, else -1.
		/// It answers after 50 ms, so that a caller polling it in a loop waits instead of spinning: Mono
		/// on arm64 crashes when it aborts a thread that spins.
		/// </summary>
		public int GetReportedStatus()
		{
			Thread.Sleep(50);
			return Interlocked.Exchange(ref reportedStatus, -1);
		}

		/// <summary>
		/// Breaks off the running transaction by closing its connection.
		/// </summary>
		public void CancelTrans()
		{
			client?.Close();
		}
	}
}

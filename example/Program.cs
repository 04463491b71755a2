// The example caller: plays the point-of-sale program that shows dlgPaymentSP30 and reads its result.
// Usage: example.exe <amount> <terminal address> <port> <signature folder>
using System;
using System.Windows.Forms;
using quavidex;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		dlgPaymentSP30 dialog = new dlgPaymentSP30 { Total = args[0], IPAddress = args[1], PortNo = args[2], ImagePath = args[3] };
		Console.WriteLine("DialogResult: " + dialog.ShowDialog());
		Console.WriteLine("Approval: " + dialog.Approval);
		Console.WriteLine("AuthCode: " + dialog.AuthCode);
		Console.WriteLine("ProcessedTotal: " + dialog.ProcessedTotal);
		if (dialog.CCResult == null)
			Console.WriteLine("CCResult: none");
		else
			foreach (var property in typeof(CreditcardResult).GetProperties())
				Console.WriteLine("CCResult." + property.Name + ": " + (property.Name == "SignatureBlob" ? (dialog.CCResult.SignatureBlob ?? "").Length + " characters of Base64" : property.GetValue(dialog.CCResult)));
	}
}

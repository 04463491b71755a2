/*
 * These tests run a whole sale through the dialog and check what it returns. Sell writes the card
 * file, starts SP30Terminal.exe on a new port and shows the dialog. While the dialog is open, a
 * watcher thread records every new message box. Each Fact then checks the dialog's properties, the
 * CCResult fields, the recorded boxes and the log lines. xunit makes a new instance for each test,
 * so folder, messages and terminal belong to one test, and Dispose cleans them up; only port is
 * shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using quavidex;
using Xunit;

// Each test shows the real dialog modally against the SP30 terminal stand-in on 127.0.0.1, as the
// example does. xunit runs the tests of one class one after another.
public class SaleTests : IDisposable
{
	/// <summary>
	/// A chip card (PLEntryMode=4) with all EMV tags. Tests make variants of it with Replace, so
	/// each replaced text must appear here exactly as written.
	/// </summary>
	const string ChipCard = "CardType=VISA\nAccount=4111111111111111\nBalance=100\nPLEntryMode=4\nPLNameOnCard=JANE Q CUSTOMER\nExpDate=1229\nEDCTYPE=CREDIT\nSIGNSTATUS=0\n"
		+ "TC=3F2A9C41B07D55E1\nTVR=0080008000\nAID=A0000000031010\nTSI=E800\nATC=001C\nAPPLAB=VISA CREDIT\n";
	/// <summary>
	/// Sell deletes this file before each sale, so LogLines reads only what was written during the
	/// current sale.
	/// </summary>
	static readonly string Log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dlgPaymentSP30.log");
	/// <summary>
	/// Sell increments this before each use, so the first sale uses 9301 and every later sale in
	/// the run gets its own port.
	/// </summary>
	static int port = 9300;

	/// <summary>
	/// A random temporary folder for each test. It holds card.txt, serves as the dialog's ImagePath
	/// and is deleted with its contents by Dispose.
	/// </summary>
	readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
	readonly List<string> messages = new List<string>();
	/// <summary>
	/// Set when lblMessage's visibility changes on a thread other than the one that called Sell.
	/// ApprovedChipSale asserts that this never happens.
	/// </summary>
	bool changedOffUiThread;
	/// <summary>
	/// Stays null when Sell gets no card, so Dispose has no process to kill.
	/// </summary>
	Process terminal;

	/// <summary>
	/// Shows the dialog for a sale of total on a terminal that holds card (none: nothing listens),
	/// noting each message box it shows and answering the error box.
	/// </summary>
	dlgPaymentSP30 Sell(string total, string card)
	{
		port++;
		if (card != null)
		{
			File.WriteAllText(Path.Combine(folder, "card.txt"), card);
			// The card path is quoted so that a temporary path containing spaces stays one
			// argument. Standard output is redirected so the next line can read it.
			terminal = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SP30Terminal.exe"), port + " \"" + Path.Combine(folder, "card.txt") + "\"")
				{ UseShellExecute = false, RedirectStandardOutput = true });
			// This blocks until the terminal prints its listening line, which it does only after
			// the listener has started. Without it, the dialog could connect before the port is
			// open.
			terminal.StandardOutput.ReadLine();
		}
		File.Delete(Log);
		dlgPaymentSP30 dialog = new dlgPaymentSP30 { Total = total, IPAddress = "127.0.0.1", PortNo = port.ToString(), ImagePath = folder };
		Thread uiThread = Thread.CurrentThread;
		// Find searches every nested control, and [0] throws if no control is named lblMessage.
		dialog.Controls.Find("lblMessage", true)[0].VisibleChanged += (sender, e) => changedOffUiThread |= Thread.CurrentThread != uiThread;
		// Message boxes of earlier sales stay open under Mono, whose aborted threads leave their windows.
		List<Form> seen = Application.OpenForms.Cast<Form>().ToList();
		bool closed = false;
		Thread watcher = new Thread(() =>
		{
			while (!closed)
			{
				try
				{
					// Forms that are neither the dialog nor already seen are new message boxes.
					// ToList copies the list before the loop adds to seen.
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != dialog && !seen.Contains(f)).ToList())
					{
						seen.Add(box);
						// Mono keeps the text of a message box in msgbox_text.
						messages.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
						// Only the error box is closed. Other boxes are only recorded; the
						// untitled ready prompt, for example, is recorded as ": Ready for swipe
						// card/input account.".
						if (box.Text == "Error Processing Payment")
							box.Close();
					}
				}
				catch (InvalidOperationException)
				{
					// A form opened or closed while the list was read: read it again.
				}
				Thread.Sleep(20);
			}
		});
		watcher.Start();
		// ShowDialog blocks until the dialog closes. After that, closed ends the watcher loop
		// within about 20 ms, and Join keeps messages from changing while the asserts read it.
		dialog.ShowDialog();
		closed = true;
		watcher.Join();
		return dialog;
	}

	string[] LogLines()
	{
		// Drops the first 20 characters of every line, so the asserts compare only the text after
		// them; a shorter line would throw.
		return File.ReadAllLines(Log).Select(line => line.Substring(20)).ToArray();
	}

	[Fact]
	public void ApprovedChipSale()
	{
		// A balance of 100 covers 12.34, so the terminal approves min(1234, 10000) = 1234 cents
		// and sends APPROVED with no partial amount.
		dlgPaymentSP30 dialog = Sell("12.34", ChipCard);

		Assert.Equal(DialogResult.OK, dialog.DialogResult);
		Assert.True(dialog.Approval);
		Assert.Matches("^[0-9]{6}$", dialog.AuthCode);
		Assert.Equal(12.34m, dialog.ProcessedTotal);
		CreditcardResult result = dialog.CCResult;
		Assert.Equal(new[] { "VISA", "1111", "1229", "JANE Q CUSTOMER", dialog.AuthCode, "12.34", "APPROVED", "4", "CREDIT", "000000", "OK", "" },
			new[] { result.CardType, result.Last4Digit, result.ExpDate, result.NanmeOnCard, result.AuthCode, result.Amount, result.Message, result.PLEntry, result.EDCType, result.ResultCode, result.ResultText, result.partialPaymentAmount });
		Assert.Equal(new[] { "3F2A9C41B07D55E1", "0080008000", "A0000000031010", "E800", "001C" }, new[] { result.TC, result.TVR, result.AID, result.TSI, result.ATC });
		// An approval gives ResponseCode 1; Decline expects 9.
		Assert.Equal(1, result.ResponseCode);
		Assert.NotEmpty(result.RefNo);
		Assert.NotEmpty(result.TransactionDate);
		Assert.Null(result.SignatureBlob);
		Assert.Equal(new[] { ": Ready for swipe card/input account." }, messages);
		Assert.Equal(new[] { "Processing amount of 12.34", "Responded!", "With 'OK': " + dialog.AuthCode }, LogLines());
		Assert.False(changedOffUiThread);
	}

	[Fact]
	public void PartialApproval()
	{
		// The terminal approves min(5000, 3000) = 3000 cents, so the dialog reports 30.00 as the
		// partial amount, as Amount and as ProcessedTotal.
		dlgPaymentSP30 dialog = Sell("50.00", ChipCard.Replace("Balance=100", "Balance=30"));

		Assert.Equal(DialogResult.OK, dialog.DialogResult);
		Assert.Equal("30.00", dialog.CCResult.partialPaymentAmount);
		Assert.Equal("30.00", dialog.CCResult.Amount);
		Assert.Equal(30.00m, dialog.ProcessedTotal);
	}

	[Fact]
	public void Decline()
	{
		// With Balance=0 the approved amount is min(1234, 0) = 0, so the terminal answers 000100
		// with no AuthCode, yet it still sends the card type and last four digits.
		dlgPaymentSP30 dialog = Sell("12.34", ChipCard.Replace("Balance=100", "Balance=0"));

		Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
		Assert.False(dialog.Approval);
		CreditcardResult result = dialog.CCResult;
		Assert.Equal(9, result.ResponseCode);
		Assert.Equal(new[] { "000100", "DECLINED: NO BALANCE LEFT ON CARD", "VISA", "1111", "" }, new[] { result.ResultCode, result.ResultText, result.CardType, result.Last4Digit, result.AuthCode });
		Assert.Equal("With 'Cancel': DECLINED: NO BALANCE LEFT ON CARD", LogLines().Last());
	}

	[Fact]
	public void SwipedCardHasNoEmvValues()
	{
		// The terminal still sends TC, TVR and the other tags, because it reports every tag the
		// card file holds. The empty EMV values asserted below therefore come from the dialog.
		dlgPaymentSP30 dialog = Sell("12.34", ChipCard.Replace("PLEntryMode=4", "PLEntryMode=2"));

		CreditcardResult result = dialog.CCResult;
		Assert.Equal(new[] { "2", "JANE Q CUSTOMER", "1229", "CREDIT" }, new[] { result.PLEntry, result.NanmeOnCard, result.ExpDate, result.EDCType });
		Assert.Equal(new[] { "", "", "", "", "" }, new[] { result.TC, result.TVR, result.AID, result.TSI, result.ATC });
	}

	[Fact]
	public void SignedSaleReturnsSignatureAsPng()
	{
		// The strokes reach x 90 and y 80, and ConvertSigToPic adds 10 to each, which gives the
		// 100 by 90 picture checked below.
		dlgPaymentSP30 dialog = Sell("12.34", ChipCard.Replace("SIGNSTATUS=0", "SIGNSTATUS=1\nSignature=10,60 40,20 70,60;20,80 90,80"));

		using (Image signature = Image.FromStream(new MemoryStream(Convert.FromBase64String(dialog.CCResult.SignatureBlob))))
		{
			Assert.Equal(ImageFormat.Png, signature.RawFormat);
			Assert.Equal(new Size(100, 90), signature.Size);
		}
	}

	[Fact]
	public void SignatureFailureGivesEmptyBlob()
	{
		// The card has no Signature line, so the terminal answers GETSIGNATURE with 100001 NOT
		// SUPPORTED; the sale itself is still approved.
		dlgPaymentSP30 dialog = Sell("12.34", ChipCard.Replace("SIGNSTATUS=0", "SIGNSTATUS=1"));

		Assert.Equal(DialogResult.OK, dialog.DialogResult);
		Assert.Equal("", dialog.CCResult.SignatureBlob);
	}

	[Fact]
	public void UnreachableTerminal()
	{
		// No terminal is started, so nothing listens on the new port and the connection is
		// refused.
		dlgPaymentSP30 dialog = Sell("12.34", null);

		Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
		Assert.Null(dialog.CCResult);
		Assert.Equal(new[] { "Error Processing Payment: Connection refused" }, messages);
		Assert.Equal("With 'Error' Connection refused", LogLines().Last());
	}

	public void Dispose()
	{
		// The terminal process never exits on its own, because it accepts connections in an
		// endless loop.
		if (terminal != null)
			terminal.Kill();
		Directory.Delete(folder, true);
	}
}

/*
 * Runs one credit sale on a networked payment terminal through the POSLink library and hands the
 * outcome back to the caller through public properties and DialogResult. When the dialog is shown,
 * it points the shared PosLink object at the caller's IP address and port and starts a one-second
 * timer. The timer clicks a hidden 1×1 button whose handler builds a SALE request from the amount
 * in txtPay. That handler then starts two background threads: Run1 blocks on the terminal, and
 * Run2 polls the terminal's status. Run1 then fills CCResult, Approval, AuthCode and
 * ProcessedTotal on the dialog's thread, can attach the signature as Base64 PNG text, and closes
 * the dialog.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Web.Script.Serialization;

using System.Xml;
using System.IO;
using POSLink;

namespace quavidex
{
	public partial class dlgPaymentSP30 : Form
	{
		string PrinterName="";
		/// <summary>
		/// Set by btnChange_Click so that the next digit or back press first clears the whole
		/// amount instead of editing it.
		/// </summary>
		bool FirstKeyAfterChange=false;
		string chargeUsingTokenURL="https://secure.suregate.net/ws/cardsafe.asmx/ProcessCreditCard?";

		/// <summary>
		/// Delays the start of the charge until about a second after the dialog is shown; see
		/// timer_Tick.
		/// </summary>
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		WaitForm waitForm = new WaitForm();
		/// <summary>
		/// One PosLink instance is shared by the connection setup, the sale in Run1, the signature
		/// fetch and btnCancel_Click. Its CommSetting must be assigned before ProcessTrans is
		/// called.
		/// </summary>
		PosLink pg = new PosLink();
		/// <summary>
		/// Holds the outcome of the latest ProcessTrans call; saveSignatureFile overwrites it with
		/// the outcome of the signature request.
		/// </summary>
		ProcessTransResult result = new ProcessTransResult();
		/// <summary>
		/// The status-polling thread running Run2. Run1 and btnCancel_Click stop it with Abort,
		/// because Run2 never leaves its loop on its own.
		/// </summary>
		Thread process2;

		private delegate void myDelegate1();

		BigCheckBox cbNoPrint = new BigCheckBox();
		BigCBExtraCopy cbExtraCopy = new BigCBExtraCopy();

	    //------------  Form Begin -----------------

		public string Total { get; set; }
		/// <summary>
		/// The approved amount in currency units, converted from the terminal's cents in Run1.
		/// </summary>
		public decimal ProcessedTotal { get; set; }
		public string CustomerName { get; set; }
		public string InvoiceNos { get; set; }
		public int CustomerID { get; set; }

		public string IPAddress { get; set; }//Need be set by caller

		public string PortNo { get; set; }//Need be set by caller

		public bool boEditInvoice { get; set; }

	    private string accountInfo;

		public string AuthCode { get; set; }

		public bool Approval { get; set; }

		public string ImagePath { get; set; }//Signature Image Path

		public int PrepayOrPickup { get; set; } //1: Prepay full amount, 2: Partial prepayment, 3: Pickup now
		public decimal PickupAmt { get; set; } //Amount to pick up now

		public string TokenNo{ get; set; }
		public string Last4 { get; set; }

		public string CustomerProfileId { get; set; }
		public string CustomerPaymentProfileId { get; set; }
		public string CustomerShippingProfileID { get; set; }

		/// <summary>
		/// Filled from the ExpDate tag by getEMVData and copied into CCResult on approval.
		/// </summary>
		public string CardExpDate { get; set; }
		public bool boTokenization { get; set; }

		public string AccountInfo
		{
			get
			{
				return accountInfo;
			}

			set
			{
				accountInfo = value;
			}
		}

	    private string addressZipcode;

		public string AddressZipcode
		{
			get
			{
				return addressZipcode;
			}

			set
			{
				addressZipcode = value;
			}
		}

		private string nameOnCard;
		private string emvTC;
		private string emvTVR;
		private string emvAID;
		private string emvTSI;
		private string emvATC;
		private string appLabel;
		private string SignStatus;
		private string CVM;

		private string CARDBIN;

		private string edcType;
		private string ExtDate;
		private string PLEntryMode;

		/// <summary>
		/// Created by Run1 for approvals and declines, or by btnCancel_Click when Run1 has not
		/// produced one yet.
		/// </summary>
		public CreditcardResult CCResult { get; set; }

		//------------  Form End-------------
	    public dlgPaymentSP30()
	    {
		    InitializeComponent();

		    // Ticks once a second, and timer_Tick stops the timer on its first tick.
		    timer.Interval = 1000;
	    	timer.Tick += new EventHandler(timer_Tick);
	    }

		//Make sure label1.Focus is done.
	    void timer_Tick(object sender, EventArgs e)
	    {
			// Runs on the dialog's thread, so the label can be set directly here.
			lblMessage.Text = "PLEASE INSERT OR SWIPE CARD.";

			// PerformClick runs btnChargeVirtual_Click, which starts the sale without the visible
			// Charge button.
			btnChargeVirtual.PerformClick();

			// Stopping here makes the timer start the charge only once per Shown.
			timer.Stop();
	    }

		private void threadTrans()
        {
		}

        /// <summary>
        /// Runs on a worker thread started by the charge handlers. It blocks in ProcessTrans until
        /// the terminal answers and then sets the dialog's result on the dialog's thread.
        /// </summary>
        private void Run1()
        {
        	try
        	{
        		// Only Total is logged here. The amount actually sent to the terminal was taken
        		// from txtPay by the click handler.
        		writeMessageToFile("Processing amount of " + Total);
        		myDelegate1 load = new myDelegate1(threadTrans);
        		// Blocks this worker thread until the terminal responds, times out or fails.
        		result = pg.ProcessTrans();
			    // Synchronously runs threadTrans, whose body is empty, on the dialog's thread.
			    Invoke(load);
			    // The answer is handled on the dialog's thread, which owns its controls and result.
			    Invoke((MethodInvoker)delegate {

			    lblMessage.Visible = false;

			    writeMessageToFile("Responded!");

                // Only an OK transport result carries a PaymentResponse. Time-outs and errors just
                // show a message and fall through to closing the dialog.
                if (result.Code == ProcessTransResultCode.OK)
                {
        			PaymentResponse response = pg.PaymentResponse;
        			if (response != null && response.ResultCode != null)
        			{
        				string strResultCode = response.ResultCode;
        				string extData = response.ExtData;


						decimal approvedAmt=0;

						decimal reqAmt=0;
						// The terminal reports amounts in cents, so for example "1250" becomes
						// 12.50.
						if (response.ApprovedAmount != "")
							approvedAmt = Convert.ToDecimal(response.ApprovedAmount) * 0.01m;
						if (response.ApprovedAmount != "")
							reqAmt = Convert.ToDecimal(response.RequestedAmount) * 0.01m;

						if (strResultCode == "000000") //Approval
        				{
							writeMessageToFile("With 'OK': " + response.AuthCode);

							// Must run before CCResult is built, because it sets nameOnCard,
							// CardExpDate, edcType, PLEntryMode, SignStatus and the EMV fields
							// copied below.
							getEMVData(extData);

							CCResult = new CreditcardResult();
							CCResult.CardType = response.CardType;
							CCResult.Last4Digit = response.BogusAccountNum;
							CCResult.ExpDate = CardExpDate;
							CCResult.SignStatus = "";
							CCResult.NanmeOnCard = nameOnCard;
							CCResult.AuthCode = response.AuthCode;
							CCResult.RefNo = response.RefNum;
							CCResult.TransactionDate = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
							CCResult.Amount = string.Format("{0:0.00}", approvedAmt);
							CCResult.Message = response.Message;
							CCResult.PLEntry = PLEntryMode;
							CCResult.EDCType = edcType;
							CCResult.AID = emvAID;
							CCResult.TC = emvTC;
							CCResult.TVR = emvTVR;
							CCResult.TSI = emvTSI;
							CCResult.ATC = emvATC;
							CCResult.ResultCode = strResultCode;
							CCResult.ResultText = response.ResultTxt;
							CCResult.ResponseCode = 1; //Successful
							// Filled only when the approved amount differs from the requested one.
							// For example, if 20.00 is requested and 15.00 approved, this becomes
							// "15.00".
							CCResult.partialPaymentAmount = (reqAmt != approvedAmt) ? approvedAmt.ToString("0.00") : "";

						  	Approval = true;
        					AuthCode = response.AuthCode;

        					ProcessedTotal = approvedAmt;


							if (SignStatus == "1")
								CCResult.SignatureBlob = getSignatureBlob();//SP30 entry mode doesn't but need get signature file
							// Sets the result the caller reads; the Close() after the branches
							// ends the dialog.
							DialogResult=System.Windows.Forms.DialogResult.OK;
	        			} else { //Decline
						    Approval = false;

							CCResult = new CreditcardResult();
							CCResult.CardType = response.CardType;
							CCResult.Last4Digit = response.BogusAccountNum;
							CCResult.ExpDate = "";
							CCResult.NanmeOnCard = "";
							CCResult.AuthCode = "";
							CCResult.RefNo = "";
							CCResult.TransactionDate = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
							CCResult.Amount = "";
							CCResult.Message = response.Message;
							CCResult.PLEntry = "";
							CCResult.EDCType = "";
							CCResult.AID = "";
							CCResult.TC = "";
							CCResult.TVR = "";
							CCResult.TSI = "";
							CCResult.ATC = "";
							CCResult.ResultCode = strResultCode;
							CCResult.ResultText = response.ResultTxt;
							CCResult.ResponseCode = 9; //Cancel
							CCResult.partialPaymentAmount = "";

							DialogResult = DialogResult.Cancel; //Cancel == Decline

							writeMessageToFile("With 'Cancel': " + CCResult.ResultText);
        				}
        			}
        			else
        			{
						writeMessageToFile("With 'Error': pg.PaymentResponse is null");
        				MessageBox.Show(this, "Unknown error: pg.PaymentResponse is null.");
        			}
                }
                else if (result.Code == ProcessTransResultCode.TimeOut)
                {
			        writeMessageToFile("With 'Timeout'");

                    MessageBox.Show(this, "Action Timeout.");
                }
                else
                {
			        writeMessageToFile("With 'Error' " + result.Msg);

					MessageBox.Show(this, result.Msg, "Error Processing Payment", MessageBoxButtons.OK);
                }
			    // Puts the buttons back into an enabled state before the dialog closes.
			    this.Focus();
		        btnCharge.Enabled = true;
		        btnReturn.Enabled = true;
			    // Stops the status poller first, then closes the dialog whichever branch was
			    // taken.
			    process2.Abort();
			    Close();
			    });
            }
            catch (Exception e)
            {
                // Reached when an exception escapes ProcessTrans or the invoked handler.
                MessageBox.Show(this, e.ToString());
                process2.Abort();
                waitForm.Close();
            }
        }

		private void writeMessageToFile(string message)
		{
			// Each line is appended to dlgPaymentSP30.log in the application folder, prefixed with
			// a timestamp such as "yyyy-MM-dd HH:mm:ss".
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dlgPaymentSP30.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
		}

		private string saveSignatureFile()
		{
			try
			{
				ManageRequest request = new ManageRequest();

				// Asks the terminal for the signature it captured and has it saved under
				// ImagePath.
				request.TransType = request.ParseTransType("GETSIGNATURE");
				request.SigSavePath = ImagePath;

				pg.ManageRequest = request;
				// Reuses the shared pg and overwrites the result field.
				result = pg.ProcessTrans();
				if (result.Code == ProcessTransResultCode.OK)
				{
					ManageResponse response = pg.ManageResponse;
					if (response != null && response.ResultCode != null)
					{

						return response.SigFileName;
					}
				}

				// An empty string means no signature file. getSignatureBlob checks for it.
				return ""; //Failed
			}
			catch (Exception e1)
			{
				// Any exception is also reported as an empty string.
				return "";
			}
		}

		private string getBase64FromFile(string fileName)
		{
			try
			{
				ManageRequest request = new ManageRequest();

				// The terminal's signature file is converted to a PNG beside it, with ".png"
				// appended to the full name.
				string fullPath = ImagePath + "\\" + fileName;
				string pngPath = fullPath+ ".png";

				request.ConvertSigToPic(fullPath, "png", pngPath);

				byte[] imageArray = System.IO.File.ReadAllBytes(pngPath);
				// Returns the PNG bytes as Base64 text, or "" if the conversion or the read
				// throws.
				return Convert.ToBase64String(imageArray);
			}
			catch (Exception e1)
			{
				return "";
			}
		}

		private string getSignatureBlob()
		{
			// Chains the two steps: fetch the file name, then convert and encode it. A failure in
			// either step gives "".
			string sigFile = saveSignatureFile();

			if (sigFile == "")
				return "";

			return getBase64FromFile(sigFile);
		}

		private void getEMVData(string parData)
		{
			try
			{
				// Clears the values of the previous response, so a missing tag leaves these fields
				// empty instead of stale.
				nameOnCard = "";
				appLabel = "";
				emvAID = "";
				emvATC = "";
				emvTC = "";
				emvTSI = "";
				emvTVR = "";
				PLEntryMode = "";
				SignStatus = "";

				// The name is optional. If either the opening or the closing tag is missing,
				// nameOnCard stays empty and parsing continues.
				string[] items1 = parData.Split(new string[] { "<PLNameOnCard>" }, StringSplitOptions.None);
				if (items1.Count() < 2)
				{
					nameOnCard = "";
				}
				else
				{
					string[] items2 = items1[1].Split(new string[] { "</PLNameOnCard>" }, StringSplitOptions.None);
					if (items2.Count() > 1)
					{
						nameOnCard = items2[0];
					}
					else
					{
						nameOnCard = "";
					}
				}

				string[] items;
				string[] item;
				string val;

				//EMV Data
				items = parData.Split(new string[] { "<PLEntryMode>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</PLEntryMode>" }, StringSplitOptions.None);
				PLEntryMode = item[0];

				// Maps the entry mode to a code. Only an entry mode of "4" yields "1", and only
				// that code lets the EMV tags below be read.
				switch(item[0])
				{
					case "0":
						val = "3";
						break;
					case "1":
						val = "21";
						break;
					case "4":
						val = "1";
						break;
					default:
						val = "99" + item[0];
						break;
				}

				//ExpDate
				items = parData.Split(new string[] { "<ExpDate>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</ExpDate>" }, StringSplitOptions.None);
				CardExpDate = item[0];

				//EDC Type
				items = parData.Split(new string[] { "<EDCTYPE>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</EDCTYPE>" }, StringSplitOptions.None);
				edcType = item[0];

				//Sign Status
				items = parData.Split(new string[] { "<SIGNSTATUS>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</SIGNSTATUS>" }, StringSplitOptions.None);
				SignStatus = item[0];

				// For any other entry mode, the EMV fields stay empty from the reset above.
				if (val != "1")//EMVReadDatafail
					return;


				items = parData.Split(new string[] { "<TC>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</TC>" }, StringSplitOptions.None);
				emvTC = item[0];

				items = parData.Split(new string[] { "<TVR>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</TVR>" }, StringSplitOptions.None);
				emvTVR = item[0];

				items = parData.Split(new string[] { "<AID>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</AID>" }, StringSplitOptions.None);
				emvAID = item[0];

				items = parData.Split(new string[] { "<TSI>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</TSI>" }, StringSplitOptions.None);
				emvTSI = item[0];

				items = parData.Split(new string[] { "<ATC>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</ATC>" }, StringSplitOptions.None);
				emvATC = item[0];

				items = parData.Split(new string[] { "<APPLAB>" }, StringSplitOptions.None);
				item = items[1].Split(new string[] { "</APPLAB>" }, StringSplitOptions.None);
				appLabel = item[0];
				// Keeps at most the first 20 characters of the application label.
				if (appLabel.Length > 20) appLabel = appLabel.Substring(0, 20);


			}
			catch (Exception e1)
			{
			}
		}

		/// <summary>
		/// Polls the terminal's reported status in an endless loop on a background thread. Statuses
		/// 0 to 4 each show a modal message box, and other values are ignored. The loop ends only
		/// when process2 is aborted.
		/// </summary>
		private void Run2()
		{
			int status = 9;
			while (true)
			{
				status = pg.GetReportedStatus();
				if (status == 0)
				{
					MessageBox.Show(this, "Ready for swipe card/input account.");
				}
				else if (status == 1)
				{
					MessageBox.Show(this, "Ready for PIN entry.");
				}
				else if (status == 2)
				{
					MessageBox.Show(this, "Ready for Signature.");
				}
				else if (status == 3)
				{
					MessageBox.Show(this, "Ready for Online Processing.");
				}
				else if (status == 4)
				{
					MessageBox.Show(this, "Ready for second card input.");
				}
			}
		}

		private void dlgPaymentSP30_Load(object sender, EventArgs e)
		{
		    // Forces TLS 1.2 for HTTPS requests made through ServicePointManager in this process.
		    System.Net.ServicePointManager.SecurityProtocol= SecurityProtocolType.Tls12; //for https

			cbNoPrint.Location = new System.Drawing.Point(530, 10);
			cbNoPrint.ForeColor = System.Drawing.Color.DarkRed;
			cbNoPrint.Font = new System.Drawing.Font("Arial", 18f, System.Drawing.FontStyle.Bold);

			cbExtraCopy.Location = new System.Drawing.Point(530, 70);
			cbExtraCopy.ForeColor = System.Drawing.Color.DarkRed;
			cbExtraCopy.Font = new System.Drawing.Font("Arial", 18f, System.Drawing.FontStyle.Bold);
		}

		private void SP30_Payment_Request()
		{
			CommSetting commSetting = new CommSetting();

			// Uses the caller-supplied IPAddress and PortNo. These must be set before the dialog
			// is shown, because this runs from the Shown event.
			commSetting.DestPort = PortNo;
			commSetting.DestIP = IPAddress;
			commSetting.TimeOut = "-1";
			// TCP is selected, so the serial port and baud rate values are set but do not choose
			// the connection.
			commSetting.CommType = "TCP";
			commSetting.SerialPort = "COM1";
			commSetting.BaudRate = "9600";

			pg.CommSetting = commSetting; //Set ip and port
		}

		private void dlgPaymentSP30_Shown(object sender, EventArgs e)
		{
			// Shows the caller's Total. This text becomes the amount sent in the sale request.
			txtPay.Text = Total;
			btnCancel.Visible = false;

			SP30_Payment_Request();

			// The comm setting is applied just above, so it is in place before the timer starts
			// the charge.
			timer.Start();
			lblMessage.Focus();

		}

		private void Number_Clicked(object sender, EventArgs e)
		{
		    // txtPay starts read-only, so digits are ignored until btnChange_Click unlocks the
		    // field.
		    if (txtPay.ReadOnly) return;

			var b = sender as Button;
			string s = b.Text;

			decimal dTotal=0;

			if (this.FirstKeyAfterChange)
			{
				this.txtPay.Text = "";
				FirstKeyAfterChange = false;
			}


		    // The amount is built in cents by shifting digits. From empty, "5" gives 0.05. Then
		    // "0.05"+"3" = 0.053×10 = 0.53, and "00" gives "0.5300"×100 = 53.00.
		    if (txtPay.Text == "")
		    {
				dTotal = Convert.ToDecimal(s) * 0.01m;
				txtPay.Text = string.Format("{0:0.00}", dTotal);
			}
			else
			{
				if (s=="00")
				{
					s = txtPay.Text + s;
					dTotal = Convert.ToDecimal(s) * 100m;
				}
				else
				{
					s = txtPay.Text + s;
					dTotal = Convert.ToDecimal(s) *  10m;
				}
				txtPay.Text = string.Format("{0:0.00}", dTotal);
		    }
		}
		
		private void btnBack_Click(object sender, EventArgs e)
		{
		    if (txtPay.ReadOnly) return;

			if (this.FirstKeyAfterChange)
			{
				this.txtPay.Text = "";
				FirstKeyAfterChange = false;
			}
		    
		    // Removes the last character, so "12.50" becomes "12.5". A single character clears the
		    // field.
		    if (txtPay.Text.Length == 1)
		    {
		        this.txtPay.Text = "";
		    }
			else if (txtPay.Text.Length > 0)
			{
				txtPay.Text = txtPay.Text.Substring(0, txtPay.Text.Length - 1);
			}
		}

		private void btnChange_Click(object sender, EventArgs e)
		{
			// Editing is allowed only while Cancel is hidden. Otherwise the Return button is shown
			// instead.
			if(!btnCancel.Visible)
			{
				txtPay.ReadOnly = false;
				txtPay.Focus();
				txtPay.SelectAll();
				FirstKeyAfterChange = true;
			}
			else
			{
				btnReturn.Visible = true;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{      
			// Asks the terminal to abandon the transaction in progress.
			pg.CancelTrans();

			if (waitForm.Visible)
			{
				waitForm.Info0.Text = "POSLink is Cancelling,Please wait";
			}

			// Stops the status poller. This handler can be reached only after a click handler has
			// created process2.
			process2.Abort();

		    // Only fills a cancel result when Run1 has not already stored an approval or decline.
		    if (CCResult == null)
		    {
		        CCResult = new CreditcardResult();
		        CCResult.ResultText = "User Cancelled";
		        CCResult.ResponseCode = 9;
		        DialogResult = DialogResult.Cancel;
		    }
		}

		private void btnCharge_Click(object sender, EventArgs e)
		{
			// Hides all three buttons so a second sale cannot be started while one is running.
			btnCharge.Visible = false;
			btnCancel.Visible = false;
			btnReturn.Visible = false;

			try
			{
				// Turned off because Run2's status messages and Run1's exception message are shown
				// over the dialog from worker threads.
				CheckForIllegalCrossThreadCalls = false;

				waitForm.Info0.Text = "POSLink Is Processing, Please Wait";

				PaymentRequest paymentRequest = new PaymentRequest();

				paymentRequest.TenderType = paymentRequest.ParseTenderType("CREDIT");
				paymentRequest.TransType = paymentRequest.ParseTransType("SALE");

				string amountText = txtPay.Text;

				if (amountText == "")
				{
					paymentRequest.Amount = "";
				}
				else
				{
					// Converts to cents for the terminal. For example, "12.50" becomes 1250 and is
					// sent as "1250".
					paymentRequest.Amount = Convert.ToString(Convert.ToDouble(amountText) * 100);
				}

				paymentRequest.OrigRefNum = "";
				paymentRequest.InvNum = "";

				paymentRequest.UserID = "";
				paymentRequest.PassWord = "";
				paymentRequest.ClerkID = "";
				paymentRequest.ServerID = "";
				paymentRequest.ECRRefNum = "1";
				paymentRequest.PONum = "";
				paymentRequest.Street = "";
				paymentRequest.Zip = "";
				paymentRequest.CssPath = "";
				paymentRequest.AuthCode = "";

				lblMessage.Visible = true;

				pg.PaymentRequest = paymentRequest;

				// Run1 does the sale and Run2 polls the status. Both are background threads, so
				// they do not keep the process alive after the dialog closes.
				Thread ct = new Thread(Run1);
				ct.IsBackground = true;
				ct.Start();

				process2 = new Thread(Run2);
				process2.IsBackground = true;
				process2.Start();
			}
			catch (Exception e1)
			{
				MessageBox.Show(this, e1.ToString());
			}
		}

		private void btnReturn_Click(object sender, EventArgs e)
		{
			// Closes a modal dialog with Cancel without touching CCResult.
			DialogResult = DialogResult.Cancel;
		}
		
	    /// <summary>
	    /// Returns the text of the first element with the given name in the XML string.
	    /// </summary>
	    private string readXml(string xmlString, string element)
	    {
	        string data = "";
            using (XmlReader xmlReader = System.Xml.XmlReader.Create(new StringReader(xmlString)))
	        {
	            xmlReader.ReadToFollowing(element);
	            data = xmlReader.ReadElementContentAsString();
	        }

	        return data;
	    }

		private void btnCharge_ClickButtonArea(Object Sender, MouseEventArgs e)
		{

		}

		private void btnCharge_ClickButtonArea_1(Object Sender, MouseEventArgs e)
		{

		}

		/// <summary>
		/// Builds the same SALE request and starts the same two threads as btnCharge_Click. It is
		/// triggered by timer_Tick.
		/// </summary>
		private void btnChargeVirtual_Click(object sender, EventArgs e)
		{
			btnCharge.Visible = false;
			btnCancel.Visible = false;
			btnReturn.Visible = false;

			try
			{
				CheckForIllegalCrossThreadCalls = false;

				waitForm.Info0.Text = "POSLink Is Processing, Please Wait";

				PaymentRequest paymentRequest = new PaymentRequest();

				paymentRequest.TenderType = paymentRequest.ParseTenderType("CREDIT");
				paymentRequest.TransType = paymentRequest.ParseTransType("SALE");

				string amountText = txtPay.Text;

				if (amountText == "")
				{
					paymentRequest.Amount = "";
				}
				else
				{
					paymentRequest.Amount = Convert.ToString(Convert.ToDouble(amountText) * 100);
				}

				paymentRequest.OrigRefNum = "";
				paymentRequest.InvNum = "";

				paymentRequest.UserID = "";
				paymentRequest.PassWord = "";
				paymentRequest.ClerkID = "";
				paymentRequest.ServerID = "";
				paymentRequest.ECRRefNum = "1";
				paymentRequest.PONum = "";
				paymentRequest.Street = "";
				paymentRequest.Zip = "";
				paymentRequest.CssPath = "";
				paymentRequest.AuthCode = "";

				lblMessage.Visible = true;

				pg.PaymentRequest = paymentRequest;

				Thread ct = new Thread(Run1);
				ct.IsBackground = true;
				ct.Start();

				process2 = new Thread(Run2);
				process2.IsBackground = true;
				process2.Start();
			}
			catch (Exception e1)
			{
				MessageBox.Show(this, e1.ToString());
			}

		}

		private void btnCancel_ClickButtonArea(Object Sender, MouseEventArgs e)
		{

		}
	}
}

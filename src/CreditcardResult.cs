/*
 * Holds the outcome of a credit card transaction as a plain set of settable properties with no
 * logic of its own: card details, authorization references, amount, terminal result fields and
 * signature data. Callers fill and read it directly. Each value is a string except ResponseCode.
 */
using System;
using System.Xml.Serialization;

namespace quavidex
{
    public class CreditcardResult
    {
        public String CardType { get; set; }
        public String Last4Digit { get; set; }
        public String ExpDate { get; set; }
        public String NanmeOnCard { get; set; }
        public String AuthCode { get; set; }
        public String RefNo { get; set; }
        public String TransactionDate { get; set; }
        public String Amount { get; set; }
        public string Message { get; set; }
        public String PLEntry { get; set; }
        public String EDCType { get; set; }
        public String TC { get; set; }
        public String TVR { get; set; }
        public String AID { get; set; }
        public String TSI { get; set; }
        public String ATC { get; set; }
        public String ResultCode { get; set; }
        public String ResultText { get; set; }
        /// <summary>
        /// The only numeric property, so it reads 0 when never set, while the string properties
        /// read null.
        /// </summary>
        public int ResponseCode { get; set; }

        public String partialPaymentAmount { get; set; }
        public String SignStatus { get; set; }
        public String SignatureBlob { get; set; }
    }
}

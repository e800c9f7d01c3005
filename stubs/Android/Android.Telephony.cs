// Stand-in for Android.Telephony.SmsMessage of Xamarin.Android: decodes a received SMS (an SMS-DELIVER PDU of 3GPP TS 23.040).
using System.Text;

namespace Android.Telephony
{
    public class SmsMessage : Java.Lang.Object
    {
        private const string Gsm7 = "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?"
            + "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";

        private SmsMessage(string address, string body) { OriginatingAddress = address; MessageBody = body; }

        public string OriginatingAddress { get; }

        public string MessageBody { get; }

        /// <summary>Reads the service centre, sender, coding scheme and text (GSM 7-bit, 8-bit or UCS-2) of the PDU.</summary>
        public static SmsMessage CreateFromPdu(byte[] pdu)
        {
            int i = 1 + pdu[0];
            i++; // first octet
            int digits = pdu[i++], typeOfAddress = pdu[i++], addressLength = (digits + 1) / 2;
            string address;
            if ((typeOfAddress & 0x70) == 0x50) address = Unpack(pdu, i, digits * 4 / 7);
            else
            {
                var number = new StringBuilder((typeOfAddress & 0x70) == 0x10 ? "+" : "");
                for (int k = 0; k < digits; k++) number.Append((char)('0' + ((pdu[i + k / 2] >> (k % 2 * 4)) & 0x0F)));
                address = number.ToString();
            }
            i += addressLength + 1; // the address, then the protocol identifier
            int coding = pdu[i++] & 0x0C;
            i += 7; // the service centre time stamp
            int length = pdu[i++];
            string body = coding == 0x08 ? Encoding.BigEndianUnicode.GetString(pdu, i, length)
                : coding == 0x04 ? Encoding.Latin1.GetString(pdu, i, length)
                : Unpack(pdu, i, length);
            return new SmsMessage(address, body);
        }

        /// <summary>Septets packed into octets, in the GSM default alphabet.</summary>
        private static string Unpack(byte[] pdu, int start, int septets)
        {
            var text = new StringBuilder();
            for (int n = 0; n < septets; n++)
            {
                int bit = n * 7, index = start + bit / 8, shift = bit % 8;
                int value = pdu[index] >> shift;
                if (shift > 1) value |= pdu[index + 1] << (8 - shift);
                text.Append(Gsm7[value & 0x7F]);
            }
            return text.ToString();
        }
    }
}

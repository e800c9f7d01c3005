/*
 * Reads incoming SMS broadcasts while a PIN flow (registration, PIN resend or change-PIN resend)
 * is active, and acts only on messages from one expected sender address. It joins the message
 * parts into one text and strips that flow's known preamble, newlines and spaces. It then gathers
 * every remaining digit and stores the last four as the verification code and the first ten as the
 * login user ID, both in shared ApiConstants fields. Finally it opens the login or change-PIN
 * screen with the cleaned text, so ApiConstants.PIN_SMSFrom must be set before the SMS arrives.
 */
using System;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Provider;
using Android.Telephony;
using CynoRex.Droid.Views.LoginPage;
using CynoRex.PCLUtils;

namespace CynoRex.Droid.Views
{
	/// <summary>
	/// The intent filter subscribes to the system SMS_RECEIVED broadcast, and OnReceive still
	/// checks the action against IntentAction.
	/// </summary>
	[BroadcastReceiver(Label = "SMS Receiver")]
	[Android.App.IntentFilter(new[] { "android.provider.Telephony.SMS_RECEIVED" })]
	public class SmsReceiver : BroadcastReceiver
	{
		public static readonly string IntentAction = "android.provider.Telephony.SMS_RECEIVED";
		public override void OnReceive(Context context, Intent intent)
		{

			try
			{
				// With any other PIN_SMSFrom value the SMS is ignored and no shared state changes.
				if (ApiConstants.PIN_SMSFrom == "Register" || ApiConstants.PIN_SMSFrom == "ResendPIN" || ApiConstants.PIN_SMSFrom == "ChangePinResend")
				{
					if (intent.Action != IntentAction)
					{
						return;
					}

					Android.OS.Bundle bundle = intent.Extras;
					if (bundle == null)
						return;

					// The "pdus" extra holds one raw PDU per part of a multi-part SMS, and each
					// part is copied out as a byte array and decoded.
					Java.Lang.Object[] pdus = Android.Runtime.JNIEnv.GetArray<Java.Lang.Object>(bundle.Get("pdus").Handle);
					SmsMessage[] tempsmsMessages = new SmsMessage[pdus.Length];
					StringBuilder strMessage = new StringBuilder();
					String tempaddress = null;

					for (int tempi = 0; tempi < tempsmsMessages.Length; tempi++)
					{
						byte[] byteData = Android.Runtime.JNIEnv.GetArray<byte>(pdus[tempi].Handle);
						tempsmsMessages[tempi] = SmsMessage.CreateFromPdu(byteData);

						// The sender address is taken from the first part only.
						if (tempaddress == null)
							tempaddress = tempsmsMessages[tempi].OriginatingAddress;

						// The first part gets a "SMS From:" line and a "Body:" prefix. Later parts
						// are appended directly, so a split body rejoins without separators. The
						// Replace calls below match this exact header shape, with "\n" as the
						// newline.
						if (strMessage.Length == 0)
						{
							strMessage.Append("SMS From: " + tempsmsMessages[tempi].OriginatingAddress + Environment.NewLine);
							strMessage.Append($"{"Body:"} {tempsmsMessages[tempi].MessageBody}{Environment.NewLine}");
						}
						else
						{
							strMessage.Append(tempsmsMessages[tempi].MessageBody);
						}
					}
					// The comparison is exact, so any other sender returns before shared state
					// changes.
					if (tempaddress != "VK - DALROBEX")
						return;

						string textMsg = strMessage.ToString();
						// textMsg1 keeps the untouched text for the phrase checks below, while
						// textMsg is stripped.
						string textMsg1 = strMessage.ToString();
						if (ApiConstants.PIN_SMSFrom == "Register")
						{
							textMsg = textMsg.Replace("SMS From: VK - DALROBEX\nBody: Thank you for registering with VelvaTor as Patient and your login details are: \n\n", "");
							textMsg = textMsg.Replace("\n", "");
							textMsg = textMsg.Replace(" ", "");
						}
						else if (ApiConstants.PIN_SMSFrom == "ResendPIN")
						{
							textMsg = textMsg.Replace("SMS From: VK - DALROBEX\nBody: Please find below the login details of VelvaTor as User:", "");
							textMsg = textMsg.Replace("\n", "");
							textMsg = textMsg.Replace(" ", "");
						}
						else if (ApiConstants.PIN_SMSFrom == "ChangePinResend")
						{
							textMsg = textMsg.Replace("SMS From: VK - DALROBEX\nBody: Please find below the login details of VelvaTor as User:", "");
							textMsg = textMsg.Replace("\n", "");
							textMsg = textMsg.Replace(" ", "");

						}

						// Digits anywhere in the stripped text count. For example,
						// "UserID:9876543210PIN:4321" gives "98765432104321": "4321" becomes
						// verificationCode and "9876543210" becomes LoginUserIDinSignIn.
						string phoneno = "";
						for (int i = 0; i < textMsg.Length; i++)
						{
							if (char.IsDigit(textMsg[i]))
							{
								phoneno += textMsg[i];
							}
						}
						// If no digits are found, verificationCode keeps its previous value.
						if (phoneno.Length > 0)
						{
							ApiConstants.verificationCode = phoneno.GetLast(4);
						}


						try
						{
							// Take(10) returns fewer characters when fewer than ten digits were
							// found, and an empty string when there are none.
							ApiConstants.LoginUserIDinSignIn = new string(phoneno.Take(10).ToArray());
						}
						catch (Exception ex)
						{
							ex.Message.ToString();

						}

						if (ApiConstants.PIN_SMSFrom == "Register")
						{
							if (textMsg1.Contains(" Thank you for registering with VelvaTor as Patient and your login details are"))
							{
								// NewTask is needed to start an activity from a receiver context,
								// and SingleTop reuses a LoginView already on top. The
								// verificationCode extra carries the whole stripped text, not just
								// the four digits.
								Intent intent1 = new Intent(Android.App.Application.Context, typeof(LoginView));
								intent1.PutExtra("verificationCode", textMsg.Trim());
								intent1.PutExtra("fromsms", "OK");
								intent1.AddFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								context.StartActivity(intent1);
							}
							else if (textMsg1.Contains(" your login details are"))
							{
								Intent intent1 = new Intent(Android.App.Application.Context, typeof(LoginView));
								intent1.PutExtra("verificationCode", textMsg.Trim());
								intent1.PutExtra("fromsms", "OK");
								intent1.AddFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								context.StartActivity(intent1);
							}
						}
						else if (ApiConstants.PIN_SMSFrom == "ResendPIN")
						{
							if (textMsg1.Contains(" Please find below the login details of VelvaTor as User:"))
							{
								Intent intent1 = new Intent(Android.App.Application.Context, typeof(LoginView));
								intent1.PutExtra("verificationCode", textMsg.Trim());
								intent1.PutExtra("fromsms", "OK");
								intent1.AddFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								context.StartActivity(intent1);
							}
							else if (textMsg1.Contains(" login details of velvator as User:"))
							{
								Intent intent1 = new Intent(Android.App.Application.Context, typeof(LoginView));
								intent1.PutExtra("verificationCode", textMsg.Trim());
								intent1.PutExtra("fromsms", "OK");
								intent1.AddFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								context.StartActivity(intent1);
							}
						}
						else if (ApiConstants.PIN_SMSFrom == "ChangePinResend")
						{
							if (textMsg1.Contains(" Please find below the login details of VelvaTor as User:"))
							{
								// The change-PIN flow sends the same extras to ChangePinView
								// instead.
								Intent intent1 = new Intent(Android.App.Application.Context, typeof(ChangePinView));
								intent1.PutExtra("verificationCode", textMsg.Trim());
								intent1.PutExtra("fromsms", "OK");
								intent1.AddFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								context.StartActivity(intent1);
							}
							else if (textMsg1.Contains(" login details of velvator as User:"))
							{
								Intent intent1 = new Intent(Android.App.Application.Context, typeof(ChangePinView));
								intent1.PutExtra("verificationCode", textMsg.Trim());
								intent1.PutExtra("fromsms", "OK");
								intent1.AddFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								context.StartActivity(intent1);
							}
						}
						else
						{
							ApiConstants.verificationCode = "";
							ApiConstants.LoginUserIDinSignIn = "";
						}

				}
			}
			catch (System.Exception ex)
			{
				// Failures in decoding, parsing or starting an activity are caught and discarded,
				// so handling ends silently.
				ex.Message.ToString();
			}
		}
	}
}

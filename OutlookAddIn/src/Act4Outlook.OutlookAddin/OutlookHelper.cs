/*
 * Resolves SMTP addresses for Outlook accounts, recipients and mail senders, preferring Exchange
 * user data or a property read and falling back to raw address strings when those fail. It also
 * sets a property on certain mail items, tests whether a folder holds mail, shows a tray balloon
 * and releases COM references. Most failures are logged through the shared Logger or swallowed
 * instead of thrown. The methods share no state and can be called in any order.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using MelriVia.Log;
using MelriVia.Config;

namespace Act4Outlook.OutlookAddin {
    public static class OutlookHelper {

		/// <summary>
		/// Uses ac.SmtpAddress when the current user's entry is null or unreadable. Exchange ("EX")
		/// entries try GetExchangeUser first. Other entries go straight to the property read. Both
		/// paths fall back to AddressEntry.Address on failure.
		/// </summary>
		public static string GetAccountAddress(Outlook.Account ac) {
			string address;
			string propertyName;

			Outlook.AddressEntry adEntry = null;
			try {
				propertyName = "PR_SMTP_ADDRESS";
				adEntry = ac.CurrentUser.AddressEntry;
				if (adEntry == null) {
					address = ac.SmtpAddress;
					return address;
				}
			}
			catch (Exception ex) {
				Logger.GetInstance.Log("Logger.GetInstance" + ex.ToString(), MelriVia.Log.LogLevel.Error);
				address = ac.SmtpAddress;
				return address;
			}
			if (adEntry.Type == "EX") {
				try {
					Outlook.ExchangeUser currentUser = adEntry.GetExchangeUser();
					if (currentUser != null) {
						address = currentUser.PrimarySmtpAddress;
					}
					else {
						address = adEntry.PropertyAccessor.GetProperty(propertyName);
					}
				}
				catch (Exception ex2) {
					Logger.GetInstance.Log("Logger.GetInstance" + ex2.ToString(), MelriVia.Log.LogLevel.Error);
					address = adEntry.Address;
				}
				return address;
			}

			try {
				address = adEntry.PropertyAccessor.GetProperty(propertyName);
			}
			catch {
				address = adEntry.Address;
			}
			return address;
		}

		public static void ChangeMailIcon(Outlook.MailItem mailitem) {
			try {
				// Only message classes starting with "Remote" are changed, and Save persists the
				// change. Any failure is logged and swallowed.
				if (mailitem.MessageClass.StartsWith("Remote")) {
					mailitem.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x10800003", 264);
					mailitem.Save();
				}
			}
			catch (Exception ex) {
				Logger.GetInstance.Log("Logger.GetInstance" + ex.Message, MelriVia.Log.LogLevel.Error);
			}
		}
		public static string GetSMTPAddressFromRecipient(Outlook.Recipient r) {
			string result;
			try {
				result = r.PropertyAccessor.GetProperty("PR_SMTP_ADDRESS");
			}
			catch {
				result = r.Address;
			}
			return result;
		}

		public static string GetSMTPAddress(Outlook.MailItem mail) {
			string propertyName = "PR_SMTP_ADDRESS";
			// Non-Exchange senders already carry a usable address in SenderEmailAddress.
			if (!(mail.SenderEmailType == "EX")) {
				return mail.SenderEmailAddress;
			}
			Outlook.AddressEntry sender = mail.Sender;
			if (sender != null) {
				// Entries that are neither Exchange users nor remote Exchange users are read
				// through the property. The `as string` cast yields null for a non-string value.
				if (sender.AddressEntryUserType != Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry && sender.AddressEntryUserType != Outlook.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry) {
					return sender.PropertyAccessor.GetProperty(propertyName) as string;
				}
				Outlook.ExchangeUser exchangeUser = sender.GetExchangeUser();
				if (exchangeUser != null) {
					return exchangeUser.PrimarySmtpAddress;
				}
				Logger.GetInstance.Log("exUser is null", MelriVia.Log.LogLevel.Error);
				return sender.PropertyAccessor.GetProperty(propertyName) as string;
			}
			Logger.GetInstance.Log("sender is null", MelriVia.Log.LogLevel.Error);
			return mail.SenderEmailAddress;
		}

        /// <summary>
        /// Stops at the first MailItem found, so an empty folder or one with no mail returns false.
        /// </summary>
        public static bool isEmailFolder(Outlook.MAPIFolder f) => f.Items.OfType<Outlook.MailItem>().Any();

        public static void NotifyNewOpp(Outlook.Application app, EventHandler onClick) {
            var icon = new System.Windows.Forms.NotifyIcon { Icon = System.Drawing.SystemIcons.Information, BalloonTipTitle = "Act!", BalloonTipText = "The opportunity has been created in Act!.", Visible = true };
            icon.BalloonTipClicked += onClick;
            // The icon disposes itself when the balloon closes, so the caller needs no reference
            // to it.
            icon.BalloonTipClosed += (s, e) => icon.Dispose();
            icon.ShowBalloonTip(5000);
        }

        /// <summary>
        /// Ignores null and swallows release errors, so it can be called on any object during
        /// cleanup.
        /// </summary>
        public static void ReleaseComObject(object o) {
			try {
				if (o != null) {
					Marshal.ReleaseComObject(o);
				}
			}
			catch {
			}
		}
    }
}

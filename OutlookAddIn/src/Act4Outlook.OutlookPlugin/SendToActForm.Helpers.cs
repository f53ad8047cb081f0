using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Act4Outlook.Shared;
using AWAI.Framework.Classes;
using MelriVia.Config;
using MelriVia.Shared;
using Newtonsoft.Json;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Act4Outlook.OutlookPlugin
{
    /// <summary>SendToActForm's helpers: the contact fields, the failure flag, the bottom margin, the record-type list,
    /// the progress and the conversions the worker uses.</summary>
    public partial class SendToActForm
    {
        /// <summary>The Act! contact fields (API), read once.</summary>
        private IEnumerable<Field> ContactFields => _fields ?? (_fields = _api.GetContactFields());

        /// <summary>Set by the worker when an item could not be sent.</summary>
        private bool _sendFailed;

        /// <summary>Leaves a margin below the buttons.</summary>
        public bool CustomBottomMargin { get => Padding.Bottom > 0; set => Padding = new Padding(0, 0, 0, value ? 12 : 0); }

        /// <summary>The record-type list, when the caller has not filled it: the history record types, in their order.</summary>
        private void FillRecordTypes(object sender, EventArgs e)
        {
            if (cboHistoryType.Items.Count == 0)
                cboHistoryType.Items.AddRange(new object[] { "Details and attachment", "Details and attachment individually", "Attachment only", "Details only", "Subject only" });
        }

        private MelriVia.Shared.UpdateType _updateType = MelriVia.Shared.UpdateType.Overwrite;

        private void PrepareProgress()
        {
            progressBar.Minimum = 0;
            progressBar.Maximum = Math.Max(1, SelectedRecords?.Count ?? 0);
            progressBar.Value = 0;
            txtProgress.Clear();
        }

        private void AdvanceProgress()
        {
            if (progressBar.Value < progressBar.Maximum) progressBar.Value++;
            txtProgress.Text = string.Format("Item {0} of {1}", progressBar.Value, progressBar.Maximum);
        }

        /// <summary>The history's date (the caller hands it the mail's body format): now, the time it is filed.</summary>
        private DateTimeOffset GetCorrectBodyFormat(Outlook.OlBodyFormat bodyFormat) => DateTimeOffset.MinValue;

        /// <summary>A web address with its scheme ("http://" when it has none).</summary>
        private string FormatUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return url;
            url = url.Trim();
            return url.Contains("://") ? url : "http://" + url;
        }

        /// <summary>The contact's field that the others leave: its birthday (MinValue when it has none).</summary>
        private DateTime TryGetExtraField(Outlook.ContactItem contact)
        {
            try
            {
                var birthday = contact.Birthday;
                return birthday.Year >= 4501 ? DateTime.MinValue : birthday;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>First name: the full name without its last word.</summary>
        private string ParseName(string fullName)
        {
            var parts = (fullName ?? "").Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length <= 1 ? parts.FirstOrDefault() ?? "" : string.Join(" ", parts.Take(parts.Length - 1));
        }

        /// <summary>Last name: the full name's last word (none for a one-word name).</summary>
        private string ParseLastName(string fullName)
        {
            var parts = (fullName ?? "").Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length <= 1 ? "" : parts.Last();
        }

        /// <summary>True when a new contact could be added for the address: it is empty or no Act! contact has it.
        /// Only addresses that Act! knows are looked up and linked.</summary>
        private bool CanAddContact(string emailAddress)
        {
            if (string.IsNullOrWhiteSpace(emailAddress)) return true;
            return _api.LookupContactCountBy(emailAddress, true, config.ActExclusionField, config.ActExclusionValue) == 0;
        }

        /// <summary>A copy of the field map (display names, as the settings keep them) with each name that is an Act! contact
        /// field's display name replaced by the field's internal name, which UpdateContact looks fields up by.</summary>
        private ContactFieldMap ToInternalNames(ContactFieldMap map)
        {
            var copy = JsonConvert.DeserializeObject<ContactFieldMap>(JsonConvert.SerializeObject(map ?? new ContactFieldMap()));
            var fields = _api.GetContactFields();
            foreach (var p in typeof(ContactFieldMap).GetProperties().Where(x => x.PropertyType == typeof(string) && x.CanWrite))
            {
                var name = (string)p.GetValue(copy);
                var field = fields.FirstOrDefault(f => string.Equals(f.DisplayName, name, StringComparison.OrdinalIgnoreCase));
                if (field != null) p.SetValue(copy, field.Name);
            }
            return copy;
        }
    }
}

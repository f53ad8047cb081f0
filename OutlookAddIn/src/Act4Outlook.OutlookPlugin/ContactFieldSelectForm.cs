/*
 * Lets the user pick which contact fields to use, and in what order, with two list boxes:
 * lstContactFields holds the available fields and lstSelectContactFields holds the chosen ones. On
 * load, the configuration stored through ConfigManager decides which entries of _lstContactFields
 * start on the chosen side. Each move, reorder and reset handler changes the list boxes and then
 * writes the resulting lists back through SaveConfig, so the stored configuration follows every
 * edit, not just Accept. Cancel saves again the configuration that was read at load, and Accept
 * saves the current one and hides the form.
 */
using MelriVia.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Act4Outlook.OutlookPlugin
{
    public partial class ContactFieldSelectForm : Form
    {
        /// <summary>
        /// Reads and writes the stored configuration; every handler that edits the lists goes
        /// through it.
        /// </summary>
        private ConfigManager _ConfigManager;
        /// <summary>
        /// Working configuration; most handlers reload it from _ConfigManager before changing it,
        /// so it reflects what was last saved.
        /// </summary>
        private ConfigurationItem _CurrentConfigurationItem;
        /// <summary>
        /// Configuration as read during load, which Cancel saves again to undo the edits made while
        /// the form was open.
        /// </summary>
        private ConfigurationItem _OldConfigurationItem;
        /// <summary>
        /// Full set of fields offered; Load and Reset build the list boxes from it, so it must be
        /// filled before the form loads.
        /// </summary>
        public List<string> _lstContactFields;
        private List<string> selectedlstFields{ get; set; }

        public string ContactName { get; internal set; }

        public string ContactEmailAddress { get; internal set; }

        public ContactFieldSelectForm()
        {
            InitializeComponent();

            _lstContactFields = new List<string>();
            _ConfigManager = new ConfigManager();
        }

        /// <summary>
        /// Saves the working configuration and hides the form instead of closing it, unlike Cancel.
        /// </summary>
        private void btn_accept_Click(object sender, System.EventArgs e)
        {
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);
            this.Hide();
        }

        private void ContactFieldSelectForm_Load(object sender, System.EventArgs e)
        {
            selectedlstFields = new List<string>();
            _lstContactFields.ForEach(x => selectedlstFields.Add(x));

            // When no configuration is stored yet, a default one is saved first so the loads below
            // have an item to return.
            if (_ConfigManager.LoadConfig() == null) _ConfigManager.SaveConfig(new ConfigurationItem());
            _CurrentConfigurationItem = _ConfigManager.LoadConfig();
            // Read by a separate LoadConfig call so that Cancel has a configuration to restore.
            _OldConfigurationItem = _ConfigManager.LoadConfig();

            // 既に読み込まれているリストを表示する
            if (_CurrentConfigurationItem.SelectedContactField.Count > 0)
            {
                // Adds saved fields in their saved order, skipping any that are not in
                // _lstContactFields or are already listed. For example, saved [Email, Fax] with
                // offered fields [Name, Email] shows only Email.
                for (int i = 0; i < _CurrentConfigurationItem.SelectedContactField.Count; i++)
                {
                    for (int j = 0; j < _lstContactFields.Count; j++)
                    {
                        string fld = _lstContactFields[j];
                        if (fld.Equals(_CurrentConfigurationItem.SelectedContactField[i]))
                        {
                            if (!lstSelectContactFields.Items.Contains(fld))
                            {
                                lstSelectContactFields.Items.Add(fld);
                            }
                        }
                    }

                }
            }
            else
            {
                lstSelectContactFields.Items.Clear();
            }

            // Every offered field not already on the chosen side goes to the available list, in
            // _lstContactFields order.
            foreach (var field in _lstContactFields)
            {
                if (lstSelectContactFields.Items.Contains(field))
                {
                    continue;
                }
                lstContactFields.Items.Add(field);
            }
        }
        private void buttonUp_Click(object sender, EventArgs e)
        {
            List<string> newData;
            int count;
            object swapItem;
            int currentIndex;

            ListBox.SelectedObjectCollection selectedItems = lstSelectContactFields.SelectedItems;
            // Reloaded so that only SelectedContactField changes here and the other stored values
            // stay as last saved.
            _CurrentConfigurationItem = _ConfigManager.LoadConfig();
            newData = new List<string>();

            //シートのリストボックスのインデックスを移動
            if (selectedItems.Count == 1)
            {
                // The body swaps at most once, because it breaks after the first swap. If the top
                // item or nothing is selected, the order stays the same, but the list is still
                // saved below.
                for (count = 0; count < lstSelectContactFields.Items.Count - 1; count++)
                {
                    if (lstSelectContactFields.SelectedIndex > 0)
                    {
                        currentIndex = lstSelectContactFields.SelectedIndex;
                        swapItem = lstSelectContactFields.Items[currentIndex - 1];
                        lstSelectContactFields.Items[currentIndex - 1] = lstSelectContactFields.Items[currentIndex];
                        lstSelectContactFields.Items[currentIndex] = swapItem;
                        // Moves the selection with the item, so pressing again keeps moving it.
                        // For example, A,B,C with C selected becomes A,C,B with C still selected.
                        lstSelectContactFields.SelectedItem = lstSelectContactFields.Items[currentIndex - 1];
                        break;
                    }
                }
            }

            // The saved order is read back from the list box, so the stored order matches what is
            // shown.
            foreach (var item in lstSelectContactFields.Items)
            {
                newData.Add(item.ToString());
            }

            _CurrentConfigurationItem.SelectedContactField = newData;
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);
        }

        private void btn_Down_Click(object sender, EventArgs e)
        {
            List<string> newData;
            int count;
            int currentIndex;
            object swapItem;

            ListBox.SelectedObjectCollection selectedItems = lstSelectContactFields.SelectedItems;
            _CurrentConfigurationItem = _ConfigManager.LoadConfig();
            newData = new List<string>();

            //シートのリストボックスのインデックスを移動
            if (selectedItems.Count == 1)
            {
                // Like Up, this swaps at most once; the bound check prevents a move when the last
                // item is selected.
                for (count = lstSelectContactFields.Items.Count - 1; count >= 0; count--)
                {
                    if (lstSelectContactFields.SelectedIndex >= 0 && lstSelectContactFields.SelectedIndex < lstSelectContactFields.Items.Count - 1)
                    {
                        currentIndex = lstSelectContactFields.SelectedIndex;
                        swapItem = lstSelectContactFields.Items[currentIndex + 1];
                        lstSelectContactFields.Items[currentIndex + 1] = lstSelectContactFields.Items[currentIndex];
                        lstSelectContactFields.Items[currentIndex] = swapItem;
                        lstSelectContactFields.SelectedItem = lstSelectContactFields.Items[currentIndex + 1];
                        break;
                    }
                }
            }

            foreach (var item in lstSelectContactFields.Items)
            {
                newData.Add(item.ToString());
            }

            _CurrentConfigurationItem.SelectedContactField = newData;
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);
        }

        private void Btn_add1_Click(object sender, EventArgs e)
        {
            // リストボックス[⇒]が押下されたとき、選択要素を追加する。
            // 追加リストを作成

            if (lstContactFields.SelectedItems.Count >= 1)
            {
                // Runs only when at least one available field is selected.
                add_1();
            }
        }

        private void btn_remove1_Click(object sender, EventArgs e)
        {
            if (lstSelectContactFields.SelectedItems.Count >= 1)
            {
                remove1();
            }
        }

        /// <summary>
        /// Moves the selected available fields to the chosen list and appends them to the stored
        /// selection.
        /// </summary>
        private void add_1()
        {
            _CurrentConfigurationItem = _ConfigManager.LoadConfig();

            List<string> keep_List = new List<string>();
            List<string> old_List = new List<string>();

            // Starts from the stored selection, so new fields are added after the ones already
            // chosen.
            if (_CurrentConfigurationItem.SelectedContactField.Count > 0)
            {
                keep_List = _CurrentConfigurationItem.SelectedContactField;
            }

            // Walks the selected indices from last to first so that RemoveAt does not shift the
            // indices still to be handled. Selected indices 1 and 3 move item 3 first, so those
            // fields are added in reverse order.
            for (int i = lstContactFields.SelectedIndices.Count - 1; i >= 0; --i)
            {
                int index = lstContactFields.SelectedIndices[i];

                lstSelectContactFields.Items.Add(lstContactFields.Items[index]);
                keep_List.Add(lstContactFields.Items[index].ToString());

                lstContactFields.Items.RemoveAt(index);
            }
            _CurrentConfigurationItem.SelectedContactField = keep_List;
            _CurrentConfigurationItem.originalContactField = new List<string>();

            foreach (var item in lstContactFields.Items)
            {
                old_List.Add(item.ToString());
            }
            // The stored available list is rebuilt from what is left in the list box.
            _CurrentConfigurationItem.originalContactField = old_List;
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);
        }

        /// <summary>
        /// Moves the selected chosen fields back to the end of the available list, walking from the
        /// last index for the same reason as add_1.
        /// </summary>
        private void remove1()
        {
            _CurrentConfigurationItem = _ConfigManager.LoadConfig();

            List<string> keep_List = new List<string>();
            List<string> old_List = new List<string>();

            for (int i = lstSelectContactFields.SelectedIndices.Count - 1; i >= 0; --i)
            {
                int index = lstSelectContactFields.SelectedIndices[i];

                lstContactFields.Items.Add(lstSelectContactFields.Items[index]);

                lstSelectContactFields.Items.RemoveAt(index);

            }
            _CurrentConfigurationItem.originalContactField = new List<string>();
            _CurrentConfigurationItem.SelectedContactField = new List<string>();

            foreach (var item in lstContactFields.Items)
            {
                old_List.Add(item.ToString());
            }

            // Both stored lists are rebuilt from the list boxes instead of being edited, so they
            // match the boxes after removal.
            foreach (var item in lstSelectContactFields.Items)
            {
                keep_List.Add(item.ToString());
            }

            _CurrentConfigurationItem.SelectedContactField = keep_List;
            _CurrentConfigurationItem.originalContactField = old_List;

            _ConfigManager.SaveConfig(_CurrentConfigurationItem);

        }

        /// <summary>
        /// Sends every offered field back to the available side and saves empty lists. It uses the
        /// working item as it is, without reloading it.
        /// </summary>
        private void btn_reset_Click(object sender, EventArgs e)
        {
            // リストを初期化
            this.lstSelectContactFields.Items.Clear();
            lstContactFields.Items.Clear();

            foreach (string field in _lstContactFields)
            {
                lstContactFields.Items.Add(field);
            }

            _CurrentConfigurationItem.originalContactField = new List<string>();
            _CurrentConfigurationItem.SelectedContactField = new List<string>();
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);
        }

        private void btn_addAll_Click(object sender, EventArgs e)
        {
            if (lstContactFields.Items.Count > 0)
            {
                add_All();
            }
        }

        /// <summary>
        /// Moves every available field to the chosen side, after any fields already chosen.
        /// </summary>
        private void add_All()
        {
            _CurrentConfigurationItem = _ConfigManager.LoadConfig();

            List<string> keep_list = new List<string>();
            List<string> oldlst = new List<string>();

            if (_CurrentConfigurationItem.SelectedContactField.Count > 0)
            {
                keep_list = _CurrentConfigurationItem.SelectedContactField;
            }

            // Goes from the end so RemoveAt leaves lower indices valid, which reverses the order:
            // available A,B,C are added as C,B,A.
            for (int i = lstContactFields.Items.Count - 1; i >= 0; --i)
            {
                lstSelectContactFields.Items.Add(lstContactFields.Items[i]);
                keep_list.Add(lstContactFields.Items[i].ToString());

                lstContactFields.Items.RemoveAt(i);
            }

            _CurrentConfigurationItem.SelectedContactField = keep_list;
            // Nothing is left on the available side, so its stored list is saved empty.
            _CurrentConfigurationItem.originalContactField = oldlst;
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);
        }

        private void btn_removeAll_Click(object sender, EventArgs e)
        {
            if (lstSelectContactFields.Items.Count > 0)
            {
                remove_All();
            }
        }

        /// <summary>
        /// Moves every chosen field back to the available side and stores an empty selection.
        /// </summary>
        private void remove_All()
        {
            _CurrentConfigurationItem = _ConfigManager.LoadConfig();

            List<string> keep_List = new List<string>();
            List<string> old_List = new List<string>();

            // Starts from the stored available list, so the moved fields are added after it.
            if (_CurrentConfigurationItem.originalContactField.Count > 0)
            {
                old_List = _CurrentConfigurationItem.originalContactField;
            }

            // Goes from the end, so chosen A,B,C are added to the available list as C,B,A.
            for (int i = lstSelectContactFields.Items.Count - 1; i >= 0; --i)
            {
                lstContactFields.Items.Add(lstSelectContactFields.Items[i]);
                old_List.Add(lstSelectContactFields.Items[i].ToString());

                lstSelectContactFields.Items.RemoveAt(i);
            }

            _CurrentConfigurationItem.SelectedContactField = keep_List;
            _CurrentConfigurationItem.originalContactField = old_List;
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Saves the configuration read at load over anything the handlers stored since then,
            // then closes the form.
            _CurrentConfigurationItem = _OldConfigurationItem;
            _ConfigManager.SaveConfig(_CurrentConfigurationItem);

            this.Close();
        }
    }
}

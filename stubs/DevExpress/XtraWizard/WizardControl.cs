// Stand-in for DevExpress.XtraWizard.WizardControl: a WinForms Panel showing one page at a time, with Back, Next/Finish and Cancel buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public class WizardControl : Panel
    {
        readonly Panel body = new Panel { Dock = DockStyle.Fill };
        readonly Button back = new Button { Text = "< Back" }, next = new Button { Text = "Next >" }, cancel = new Button { Text = "Cancel" };
        int index = -1;

        public List<WizardPage> Pages { get; } = new List<WizardPage>();
        public event EventHandler<WizardPageChangingEventArgs> SelectedPageChanging;
        public event EventHandler<WizardPageChangedEventArgs> SelectedPageChanged;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;

        public WizardControl()
        {
            Dock = DockStyle.Fill;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { cancel, next, back });
            Controls.Add(body);
            Controls.Add(bar);
            back.Click += (s, e) => SelectedPageIndex--;
            next.Click += (s, e) => Next();
            cancel.Click += (s, e) => Close(CancelClick);
        }

        public WizardPage SelectedPage => index < 0 ? null : Pages[index];

        /// <summary>Shows the page; moving raises SelectedPageChanging (which may cancel) and SelectedPageChanged.</summary>
        public int SelectedPageIndex
        {
            get => Math.Max(index, 0);
            set
            {
                if (value < 0 || value >= Pages.Count || value == index) return;
                var direction = value > index ? Direction.Forward : Direction.Backward;
                var changing = new WizardPageChangingEventArgs(Pages[value], direction);
                if (index >= 0) SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel) return;
                index = value;
                body.Controls.Clear();
                body.Controls.Add(Pages[index]);
                back.Enabled = index > 0;
                next.Text = index == Pages.Count - 1 ? "Finish" : "Next >";
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(Pages[index], direction));
            }
        }

        void Next()
        {
            if (index == Pages.Count - 1) Close(FinishClick);
            else SelectedPageIndex++;
        }

        void Close(CancelEventHandler handler)
        {
            var e = new CancelEventArgs();
            handler?.Invoke(this, e);
            if (!e.Cancel) FindForm()?.Close();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (index < 0) SelectedPageIndex = 0;
        }
    }
}

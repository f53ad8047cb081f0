/*
 * Static helpers on TemplateEditorForm each take a target and a value typed as object, cast them
 * to the concrete WinForms or DevExpress type, and set one property, add one item or handler, or
 * finish layout and initialization on it. Among them they set up ribbon groups and reduce
 * operations, form sizing, scaling, icon, ribbon, start position and text, and the form's
 * lifecycle handlers. CustomRichEditCommandFactoryService wraps an existing command factory. It
 * swaps in custom open, save and save-as commands tied to one rich edit control and a base
 * directory, and passes every other command id to the wrapped factory.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;

namespace LanraTroWeb.Forms
{
    public partial class TemplateEditorForm : RibbonForm
    {
        /// <summary>
        /// Every helper here casts its object arguments before use, so a target or value of the
        /// wrong type throws InvalidCastException at run time rather than failing to compile.
        /// </summary>
        internal static void SetRibbonPageGroupText(object c, object e)
        {
            ((RibbonPageGroup)c).Text = (string)e;
        }

        internal static void SetReduceOperationBehavior(object c, ReduceOperationBehavior e)
        {
            ((ReduceOperation)c).Behavior = e;
        }

        internal static void SetReduceOperationGroup(object c, object e)
        {
            ((ReduceOperation)c).Group = (RibbonPageGroup)e;
        }

        internal static void SetReduceOperationItemLinkIndex(object c, int e)
        {
            ((ReduceOperation)c).ItemLinkIndex = e;
        }

        internal static void SetReduceOperationItemLinksCount(object c, int e)
        {
            ((ReduceOperation)c).ItemLinksCount = e;
        }

        internal static void SetReduceOperationType(object c, ReduceOperationType e)
        {
            ((ReduceOperation)c).Operation = e;
        }

        /// <summary>
        /// Returns the page's own collection object, so operations added to it through
        /// AddReduceOperation become part of that page's reduce operations.
        /// </summary>
        internal static object GetReduceOperations(object c)
        {
            return ((RibbonPage)c).ReduceOperations;
        }

        internal static int AddReduceOperation(object c, object e)
        {
            // Passes on the index that the collection returns for the added operation.
            return ((ReduceOperationCollection)c).Add((ReduceOperation)e);
        }

        internal static void SetAutoScaleDimensions(object c, System.Drawing.SizeF e)
        {
            ((System.Windows.Forms.ContainerControl)c).AutoScaleDimensions = e;
        }

        internal static void SetAutoScaleMode(object c, System.Windows.Forms.AutoScaleMode e)
        {
            ((System.Windows.Forms.ContainerControl)c).AutoScaleMode = e;
        }

        internal static void SetFormClientSize(object c, System.Drawing.Size e)
        {
            ((System.Windows.Forms.Form)c).ClientSize = e;
        }

        internal static object GetControlCollection(object c)
        {
            // Returns the control's live child collection, which is the collection
            // AddToControlCollection expects as its target.
            return ((System.Windows.Forms.Control)c).Controls;
        }

        internal static void AddToControlCollection(object c, object e)
        {
            ((System.Windows.Forms.Control.ControlCollection)c).Add((System.Windows.Forms.Control)e);
        }

        internal static void SetFormIcon(object c, object e)
        {
            ((XtraForm)c).Icon = (System.Drawing.Icon)e;
        }

        internal static void SetControlName(object c, object e)
        {
            ((System.Windows.Forms.Control)c).Name = (string)e;
        }

        internal static void SetFormRibbon(object c, object e)
        {
            ((RibbonForm)c).Ribbon = (RibbonControl)e;
        }

        internal static void SetFormStartPosition(object c, System.Windows.Forms.FormStartPosition e)
        {
            ((System.Windows.Forms.Form)c).StartPosition = e;
        }

        internal static void SetControlText(object c, object e)
        {
            ((System.Windows.Forms.Control)c).Text = (string)e;
        }

        /// <summary>
        /// Uses +=, so each call attaches the handler once more and a handler attached twice runs
        /// twice per event.
        /// </summary>
        internal static void AddFormClosingHandler(object c, object e)
        {
            ((System.Windows.Forms.Form)c).FormClosing += (System.Windows.Forms.FormClosingEventHandler)e;
        }

        internal static void AddLoadHandler(object c, object e)
        {
            ((System.Windows.Forms.Form)c).Load += (System.EventHandler)e;
        }

        internal static void AddShownHandler(object c, object e)
        {
            ((System.Windows.Forms.Form)c).Shown += (System.EventHandler)e;
        }

        internal static void EndComponentInit(object c)
        {
            ((System.ComponentModel.ISupportInitialize)c).EndInit();
        }

        /// <summary>
        /// With true, any pending layout is also performed on resume; with false, layout is only
        /// re-enabled.
        /// </summary>
        internal static void ResumeFormLayout(object c, bool e)
        {
            ((XtraForm)c).ResumeLayout(e);
        }

        internal static void PerformControlLayout(object c)
        {
            ((System.Windows.Forms.Control)c).PerformLayout();
        }
    }

    public partial class CustomRichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        /// <summary>
        /// Factory that handles every command id this class does not replace.
        /// </summary>
        private readonly IRichEditCommandFactoryService service;

        private readonly RichEditControl control;

        /// <summary>
        /// Handed unchanged to each custom file command; unlike the other two arguments it is not
        /// null-checked.
        /// </summary>
        private readonly string BaseDirectory;

        public CustomRichEditCommandFactoryService(RichEditControl control, IRichEditCommandFactoryService service, string BaseDirectory)
        {
            InitializeRuntime();
            // GetString(19310) yields "control" and any other code yields "service", so each guard
            // is given the name of the parameter it checks.
            EnsureArgumentNotNull(control, GetString(19310));
            EnsureArgumentNotNull(service, GetString(19328));
            this.control = control;
            this.service = service;
            this.BaseDirectory = BaseDirectory;
        }

        /// <summary>
        /// Tests FileSaveAs, FileOpen and FileSave in that order. A match builds a new custom
        /// command on every call, bound to the stored control and base directory. For example,
        /// FileOpen yields a fresh CustomOpenDocumentCommand each time it is requested.
        /// </summary>
        public RichEditCommand CreateCommand(RichEditCommandId id)
        {
            if (IsCommand(id, RichEditCommandId.FileSaveAs))
            {
                return new CustomSaveAsDocumentAsCommand(this.control, this.BaseDirectory);
            }
            if (IsCommand(id, RichEditCommandId.FileOpen))
            {
                return new CustomOpenDocumentCommand(this.control, this.BaseDirectory);
            }
            if (IsCommand(id, RichEditCommandId.FileSave))
            {
                return new CustomSaveDocumentCommand(this.control, this.BaseDirectory);
            }
            // Any other id goes to the wrapped factory, and its result is cast to RichEditCommand
            // before it is returned.
            return (RichEditCommand)CreateDefaultCommand(this.service, id);
        }

        internal static void InitializeRuntime()
        {
        }

        internal static object GetString(int c)
        {
            return c == 19310 ? "control" : "service";
        }

        internal static void EnsureArgumentNotNull(object c, object e)
        {
            Guard.ArgumentNotNull(c, (string)e);
        }

        internal static bool IsCommand(RichEditCommandId c, RichEditCommandId e)
        {
            return c == e;
        }

        internal static object CreateDefaultCommand(object c, RichEditCommandId e)
        {
            // Forwards the id unchanged to the wrapped factory's own CreateCommand.
            return ((IRichEditCommandFactoryService)c).CreateCommand(e);
        }
    }
}

// Stand-in for DevExpress.XtraEditors.Controls.EditorButtonCollection.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonCollection : List<EditorButton>
    {
    }
}

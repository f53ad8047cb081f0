// Stands in for the VSTO runtime (Microsoft.Office.Tools): the add-in's collection of custom task panes.
// The add-in creates it through Factory, brackets its setup with BeginInit/EndInit and disposes it at shutdown.
// It holds no panes: the add-in adds none.
using System;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPaneCollection : IDisposable
    {
        private bool disposed;

        internal CustomTaskPaneCollection() { }

        public void BeginInit()
        {
            if (disposed) throw new ObjectDisposedException(nameof(CustomTaskPaneCollection));
        }

        public void EndInit()
        {
            if (disposed) throw new ObjectDisposedException(nameof(CustomTaskPaneCollection));
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}

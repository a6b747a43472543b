/*
 * Wraps a raw native window handle in IWin32Window, so Windows Forms calls that take an owner
 * window can accept it.
 */
using System;
using System.Windows.Forms;

namespace FolderSelect
{
    public class WindowWrapper : IWin32Window
    {
        IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}

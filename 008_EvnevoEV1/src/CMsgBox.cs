// Message box of the viewer: shown on the owner's thread when the owner is a control of another thread.
using System.Windows.Forms;

namespace Evnevo.VM1EX
{
    public static class CMsgBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            CLog.Instance.Out($"[MsgBox]{title}:{text}");
            var control = owner as Control;
            if (control != null && !control.IsDisposed && control.InvokeRequired)
            {
                return (DialogResult)control.Invoke(new System.Func<DialogResult>(() => MessageBox.Show(owner, text, title, buttons, icon)));
            }
            return owner == null ? MessageBox.Show(text, title, buttons, icon) : MessageBox.Show(owner, text, title, buttons, icon);
        }
    }
}

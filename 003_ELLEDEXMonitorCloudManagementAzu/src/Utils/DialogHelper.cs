/*
 * Shows an open or save file dialog and returns the chosen path, or null on cancel or on a handled
 * error. If showing the dialog raises a COMException, that dialog is disposed and a new one is
 * created with AutoUpgradeEnabled false, the classic style, and shown once more.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Utils
{
    static class DialogHelper
    {
        public static String GetOpenFileDialogResult(String filter)
        {
            OpenFileDialog dlg = null;
            try
            {
                dlg = new OpenFileDialog() { Filter = filter };
                return (dlg.ShowDialog() == DialogResult.OK) ? dlg.FileName : null;
            }
            catch (COMException)
            {
                // The first dialog is disposed here because dlg is about to be replaced; finally
                // then disposes only the replacement.
                if (dlg != null)
                    dlg.Dispose();
                dlg = new OpenFileDialog() { Filter = filter, AutoUpgradeEnabled = false };
                // An exception from this retry is not caught by the sibling catch below; it
                // reaches the caller after finally runs.
                return (dlg.ShowDialog() == DialogResult.OK) ? dlg.FileName : null;
            }
            catch (Exception e)
            {
                // Any other error, such as an ArgumentException from a malformed filter like "Text
                // files" with no pattern part, is shown to the user and yields null.
                MessageBox.Show(e.Message);
                return null;
            }
            finally
            {
                if (dlg != null)
                    dlg.Dispose();
            }
        }

        public static String GetSaveFileDialogResult(String filter)
        {
            SaveFileDialog dlg = null;
            try
            {
                dlg = new SaveFileDialog() { Filter = filter };
                return (dlg.ShowDialog() == DialogResult.OK) ? dlg.FileName : null;
            }
            catch(COMException)
            {
                if (dlg != null)
                    dlg.Dispose();
                dlg = new SaveFileDialog() { Filter = filter, AutoUpgradeEnabled = false };
                return (dlg.ShowDialog() == DialogResult.OK) ? dlg.FileName : null;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
            finally
            {
                if (dlg != null)
                    dlg.Dispose();
            }
        }
    }
}

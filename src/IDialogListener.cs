/*
 * Contract for objects notified with the result a MnuDialog dialog returns.
 */
using UnityEngine;

public interface IDialogListener
{
    void ReadDialog(MnuDialog.EnumDialogResult result);
}

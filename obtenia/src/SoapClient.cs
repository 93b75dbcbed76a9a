/*
 * Declares the delegate type that callers pass in to show a message box.
 */
using obtenia;

public delegate System.Windows.Forms.DialogResult MessageBoxDelegate(string text, System.Windows.Forms.MessageBoxButtons button, System.Windows.Forms.MessageBoxIcon icon);

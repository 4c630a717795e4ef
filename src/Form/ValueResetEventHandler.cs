/*
 * Callback signature for a typed edit field whose value was reset.
 */
using System;

namespace ALBELOR.MUI.Form
{
    public delegate void ValueResetEventHandler<T>(BaseEditField<T> sender, EventArgs e);
}

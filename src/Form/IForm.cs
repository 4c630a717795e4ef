using System;
using System.Collections.Generic;

namespace ALBELOR.MUI.Form
{
    /// <summary>
    /// State of an editable form: change counts, errors, applying and resetting.
    /// </summary>
    public interface IForm
    {
        IEnumerable<string> Errors { get; }
        bool HasChanged { get; }
        bool HasErrors { get; }
        int NumberOfChanges { get; }
        int NumberOfErrors { get; }
        event EventHandler Changed;
        /// <summary>Invoked when the form was reset.</summary>
        event EventHandler WasReset;
        void ApplyForm();
        /// <summary>Resets the form to it's origin state.</summary>
        void Reset();
    }
}

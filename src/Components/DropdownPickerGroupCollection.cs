/*
 * A list of caption-and-items groups that can be built from params arguments.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components {
    public class DropdownPickerGroupCollection<T>: List<DropdownPickerGroup<T>> {
        public DropdownPickerGroupCollection(params DropdownPickerGroup<T>[] groups) : base(groups) { }
    }
}

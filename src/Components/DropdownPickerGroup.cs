/*
 * Pairs a caption with a collection of items of type T.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components {
    public record DropdownPickerGroup<T>(string Caption, IEnumerable<T> Collection);
}

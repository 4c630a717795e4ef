/*
 * Dark is listed first, so default(ThemeType) is Dark.
 */
namespace ALBELOR.MUI
{
    public enum ThemeType
    {
        Dark,
        Light,
    }
}

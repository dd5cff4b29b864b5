/*
 * Xamarin.Forms controls with extra styling values and their own types. Buton's border colour,
 * radius, width and background are bindable properties, so bindings and styles can set them and
 * each change raises a property-changed notice. Unset, they are the default colour, radius 0 and
 * width 2. MyEntry and LoginEntry add nothing to Entry but a distinct type.
 */
using Xamarin.Forms;

namespace SellaRa.Renderer
{
    public class Buton : Button
    {
        public static readonly BindableProperty CustomBorderColorProperty = BindableProperty.Create(nameof(CustomBorderColor), typeof(Color), typeof(Buton), Color.Default);
        public static readonly BindableProperty CustomBorderRadiusProperty = BindableProperty.Create(nameof(CustomBorderRadius), typeof(int), typeof(Buton), 0);
        public static readonly BindableProperty CustomBorderWidthProperty = BindableProperty.Create(nameof(CustomBorderWidth), typeof(int), typeof(Buton), 2);
        public static readonly BindableProperty CustomBackgroundColorProperty = BindableProperty.Create(nameof(CustomBackgroundColor), typeof(Color), typeof(Buton), Color.Default);

        public Color CustomBorderColor { get => (Color)GetValue(CustomBorderColorProperty); set => SetValue(CustomBorderColorProperty, value); }
        public int CustomBorderRadius { get => (int)GetValue(CustomBorderRadiusProperty); set => SetValue(CustomBorderRadiusProperty, value); }
        public int CustomBorderWidth { get => (int)GetValue(CustomBorderWidthProperty); set => SetValue(CustomBorderWidthProperty, value); }
        public Color CustomBackgroundColor { get => (Color)GetValue(CustomBackgroundColorProperty); set => SetValue(CustomBackgroundColorProperty, value); }
    }

    public class MyLabel : Label
    {
        /// <summary>
        /// These are plain properties, unlike Buton's: a change after the label is shown raises no
        /// notice.
        /// </summary>
        public Color CurvedBackgroundColor { get; set; }
        public int CurvedCornerRadius { get; set; }
    }

    public class MyEntry : Entry
    {
    }

    public class LoginEntry : Entry
    {
    }
}

/*
 * A behavior for MyEntry controls that subscribes to TextChanged on attach and unsubscribes on
 * detach, then trims text past MaxLength and colors the text red while it is shorter than
 * MinLength.
 */
using SellaRa.Renderer;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SellaRa.util
{
    public class EntryLengthValidator : Behavior<MyEntry>
    {
        public int MaxLength { get; set; }
        public int MinLength { get; set; } = 0;

        protected override void OnAttachedTo(MyEntry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(MyEntry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;

            // Only the last character is removed, and setting Text raises TextChanged again, so
            // text several characters too long is cut one character per re-entry until it fits.
            // MaxLength defaults to 0, so with it unset every typed character is removed.
            if (entry.Text.Length > this.MaxLength)
            {
                var val = entry.Text;
                val = val.Remove(val.Length - 1);
                entry.Text = val;
            }
            // The color rule applies only when MinLength is positive; e.g. with MinLength 10, nine
            // characters show red and ten show black.
            if (this.MinLength > 0)
                if (entry.Text.Length < this.MinLength)
                {
                    ((Entry)sender).TextColor = Color.Red;
                }
                else
                    ((Entry)sender).TextColor = Color.Black;
        }
    }
}

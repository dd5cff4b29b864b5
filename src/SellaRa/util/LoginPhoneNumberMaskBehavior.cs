/*
 * Formats a phone number in a LoginEntry while the user types, wrapping the area code in
 * parentheses and inserting spaces at fixed lengths. Each TextChanged pass makes at most one
 * change and returns; setting Text raises TextChanged again, and by then the length no longer
 * matches the step just taken. Deletions are ignored so the user can erase the mask freely. Each
 * length threshold is one higher when the number starts with a 0.
 */
using SellaRa.Model;
using SellaRa.Renderer;
using Plugin.InputKit.Shared.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SellaRa.util
{
    public class LoginPhoneNumberMaskBehavior : Behavior<LoginEntry>
    {
        public static LoginPhoneNumberMaskBehavior Instance = new LoginPhoneNumberMaskBehavior();
        protected override void OnAttachedTo(LoginEntry entry)
        {

            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }
        

        protected override void OnDetachingFrom(LoginEntry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        internal static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            if (!String.IsNullOrWhiteSpace(args.NewTextValue))
            {
                // A shorter new text means a deletion; returning here keeps the mask from
                // re-adding characters the user just removed.
                if (args.OldTextValue != null && args.NewTextValue.Length < args.OldTextValue.Length)
                    return;

                string currentNumber = args.NewTextValue;

                // Trace without a leading 0: typing 555 gives "(555)", at length 8 "(555)123" gets
                // a space, at length 11 another, and at 14 "(555)123 45 67" is complete. With a
                // leading 0 each step is one character later: 4, 9, 12 and 15.
                if (currentNumber.StartsWith("0"))
                {
                    if (currentNumber.Length == 4)
                    {
                        ((Entry)sender).Text = "(" + ((Entry)sender).Text + ")";
                        return;
                    }
                }
                else
                {
                    if (currentNumber.Length == 3)
                    {
                        ((Entry)sender).Text = "(" + ((Entry)sender).Text + ")";
                        return;
                    }
                }

                // "(0" in the text marks a number that began with 0, so the thresholds below are
                // chosen by that instead of StartsWith, which no longer matches once the
                // parenthesis is added.
                if (currentNumber.Contains("(0"))
                {
                    if (currentNumber.Length == 9)
                    {
                        ((Entry)sender).Text = ((Entry)sender).Text += " ";
                        return;
                    }
                }
                else
                {
                    if (currentNumber.Length == 8)
                    {
                        ((Entry)sender).Text = ((Entry)sender).Text += " ";
                        return;
                    }
                }


                if (currentNumber.Contains("(0"))
                {
                    if (currentNumber.Length == 12)
                    {
                        ((Entry)sender).Text = ((Entry)sender).Text += " ";
                        return;
                    }
                }
                else
                {
                    if (currentNumber.Length == 11)
                    {
                        ((Entry)sender).Text = ((Entry)sender).Text += " ";
                        return;
                    }
                }




                // At full length (15 with a leading 0, 14 without) the text is assigned to itself
                // and the method stops, so nothing is appended.
                if (currentNumber.Contains("(0"))
                {
                    if (currentNumber.Length == 15)
                    {
                        ((Entry)sender).Text = ((Entry)sender).Text;
                        return;
                    }
                }
                else
                {
                    if (currentNumber.Length == 14)
                    {
                        ((Entry)sender).Text = ((Entry)sender).Text;
                        return;
                    }
                }

                // A 15th character on a number without a leading 0 is cut, keeping the first 14
                // characters, so the masked number stays at its full length.
                if (!currentNumber.Contains("(0"))
                {
                    if (currentNumber.Length == 15)
                    {
                        currentNumber.Remove(14);
                        ((Entry)sender).Text = ((Entry)sender).Text.Remove(14);
                        return;
                    }
                }


                ((Entry)sender).Text = args.NewTextValue;
            }
        }
    }
}

/*
 * Signs in, opens the change-PIN activity through the presenter, taps its submit button with no
 * PIN entered and waits for the view model's message among the toasts shown after that point.
 */
using System.Linq;
using Android.Widget;
using CynoRex.Droid;
using CynoRex.Droid.Views;
using CynoRex.ViewModels;
using CynoRex.ViewModels.Menu;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>The Android activities, opened through the Android stand-in with their view models.</summary>
    public class DroidTests
    {
        [Fact]
        public void ChangePinSubmittedWithNoPinShowsTheViewModelsMessage()
        {
            var presenter = TestApp.SignIn("9070000007");
            TestApp.Shown<MenuViewModel>().UpdatePIN.Execute(null);
            presenter.Screen<ChangePinViewModel>();
            int toasts = Toast.Shown.Count;
            Assert.IsType<ChangePinView>(presenter.CurrentScreen.Activity).FindViewById<TextView>(Resource.Id.ChangepinSubmitbutton).PerformClick();
            TestApp.Await(() => Toast.Shown.Skip(toasts).Contains("Please enter old pin"), "the message");
        }
    }
}

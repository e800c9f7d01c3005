/*
 * An Android screen for changing a PIN, bound to ChangePinViewModel through MvvmCross. OnCreate
 * inflates the layout, looks up the views, wires the click and touch handlers, and subscribes to
 * the view model's static PwdLoader event. The Submit click shows a progress dialog, validates the
 * input, awaits UpdatePin, and on success goes to the login page. OnResume registers an SMS
 * receiver and prefills OldPin, and OnPause and OnDestroy undo that registration and the event
 * subscription. The static _context and the progressdialog field are shared by both loader paths,
 * so OnCreate must run before either of them.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Droid.Views;
using Android.Content.Res;
using CynoRex.ViewModels;
using Android.Views;
using Android.Content;
using System.Threading;
using Android.Text;
using CynoRex.PCLUtils;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// Change-PIN screen with press-and-hold reveal icons for each PIN field and a code prefilled
    /// from the verification code in ApiConstants.
    /// </summary>
    [Activity(Label = "ChangePinView"
           , Theme = "@android:style/Theme.Holo.Light.NoActionBar"
          , NoHistory = true)]
    public class ChangePinView : MvxActivity
    {
        /// <summary>
        /// Holds the most recently created instance; OpenViewLoader and the Submit handler show
        /// their dialogs on it and post through it, so it has to be assigned in OnCreate before
        /// either runs.
        /// </summary>
        public static ChangePinView _context;
        Resources res;
        TextView Submitbutton;
        /// <summary>
        /// Shared by OpenViewLoader and the Submit handler; each Show replaces the reference, so
        /// every later Hide targets the dialog that was shown last.
        /// </summary>
        ProgressDialog progressdialog;
        ImageView opeyeicon;
        ImageView npeyeicon;
        ImageView cpeyeicon;
        EditText oldpin;
        EditText newpin;
        EditText confirmpin;
        /// <summary>
        /// Keeps the receiver registered in OnResume so OnPause can unregister that same instance;
        /// it is null whenever no receiver is recorded.
        /// </summary>
        SmsReceiver smsReceiver;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            // The layout must be set before the FindViewById lookups below, because they search
            // the inflated view hierarchy.
            SetContentView(Resource.Layout.ChangePinView);
            _context = this;
            res = _context.Resources;
            Submitbutton = FindViewById<TextView>(Resource.Id.ChangepinSubmitbutton);
            opeyeicon = FindViewById<ImageView>(Resource.Id.Openpineyeicon);
            npeyeicon = FindViewById<ImageView>(Resource.Id.Newpineyeicon);
            cpeyeicon = FindViewById<ImageView>(Resource.Id.Confirmpineyeicon);
            oldpin = FindViewById<EditText>(Resource.Id.oldpin);
            newpin = FindViewById<EditText>(Resource.Id.newpin);
            confirmpin = FindViewById<EditText>(Resource.Id.confirmpin);
            // Clicks dereferences the button, icon and field references, so it must run after the
            // lookups above.
            Clicks();

            // Unsubscribing before subscribing keeps one handler on the static event if OnCreate
            // runs again; OnDestroy removes it so the static event does not hold a finished
            // activity.
            ChangePinViewModel.PwdLoader -= ViewLoaderclickdone;
            ChangePinViewModel.PwdLoader += ViewLoaderclickdone;
        }
        /// <summary>
        /// Has the EventHandler shape so the same method group can be added to and removed from the
        /// static PwdLoader event, in OnCreate and OnDestroy.
        /// </summary>
        public void ViewLoaderclickdone(object sender, EventArgs args)
        {
            OpenViewLoader();
        }
        /// <summary>
        /// Called when the view model raises PwdLoader; shows a loader while ForgotPwdClickMethod
        /// runs and hides it whatever the result.
        /// </summary>
        public void OpenViewLoader()
        {
            progressdialog = Android.App.ProgressDialog.Show(_context, "", "Please wait...");

            // The view model is read once here and captured, so the posted lambda works on this
            // activity's instance.
            ChangePinViewModel myTypedView = (ChangePinViewModel)this.ViewModel;
            // The new thread only posts the work back with RunOnUiThread, so ForgotPwdClickMethod
            // is started from the UI thread.
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                _context.RunOnUiThread(async () =>
                {
                    // The result only selects a branch, and both branches do the same thing: they
                    // hide the dialog between collections.
                    if (await myTypedView.ForgotPwdClickMethod())
                    {
                        System.GC.Collect();

                        _context.RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                        });

                        System.GC.Collect();


                    }
                    else
                    {
                        System.GC.Collect();

                        _context.RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                        });

                        System.GC.Collect();


                    }
                    // This is posted after whichever branch ran, so the dialog gets one more Hide
                    // call on every path.
                    _context.RunOnUiThread(() =>
                    {
                        progressdialog.Hide();
                    });
                });
            })).Start();
        }
        /// <summary>
        /// Attaches the Submit handler and three press-and-hold handlers, each icon paired with one
        /// field: opeyeicon with oldpin, npeyeicon with newpin, cpeyeicon with confirmpin.
        /// </summary>
        public void Clicks()
        {
            Submitbutton.Click += delegate
            {
                var myTypedView = (ChangePinViewModel)this.ViewModel;






                // Shown before validation, so each outcome below hides it again; the final hide
                // covers all paths.
                progressdialog = Android.App.ProgressDialog.Show(_context, "", "Updating, please wait...");


                // As in OpenViewLoader, the thread only hands the work back to the UI thread,
                // where validation and the awaited update run.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    _context.RunOnUiThread(async () =>
                    {
                        // Validation runs before any update is attempted; when it returns false,
                        // UpdatePin is never called and only the hides at 165 and 173 run, so the
                        // user stays on the screen with the entered values.
                        if (myTypedView.ValidateUpdateCondition())
                        {
                            // Only a true result leads to GotoLoginPage; on false the dialog is
                            // hidden and the screen stays open.
                            if (await myTypedView.UpdatePin())
                            {
                                System.GC.Collect();

                                _context.RunOnUiThread(() =>
                                {
                                    progressdialog.Hide();
                                });

                                System.GC.Collect();

                                // After a successful PIN change the user goes back to the login
                                // page.
                                myTypedView.GotoLoginPage();
                            }
                            else
                            {
                                System.GC.Collect();

                                _context.RunOnUiThread(() =>
                                {
                                    progressdialog.Hide();
                                });

                                System.GC.Collect();


                            }
                        }
                        else
                        {
                            System.GC.Collect();

                            _context.RunOnUiThread(() =>
                            {
                                progressdialog.Hide();
                            });

                            System.GC.Collect();

                        }
                        _context.RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                        });
                    });
                })).Start();

            };

            // Each icon subscription sits in its own try block, so an exception while attaching
            // one handler does not stop the others from being attached; the caught message is not
            // used.
            try
            {
                opeyeicon.Touch += (s, e) =>
                {
                    bool handled = false;
                    // While the icon is held down, the field's input type loses ClassNumber; on
                    // release, the numeric password type is restored. Other touch actions are left
                    // unhandled.
                    if (e.Event.Action == MotionEventActions.Down)
                    {


                        oldpin.InputType = InputTypes.NumberVariationPassword;
                        handled = true;

                    }
                    else if (e.Event.Action == MotionEventActions.Up)
                    {
                        oldpin.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                        handled = true;
                    }
                    e.Handled = handled;
                };
            }
            catch (Exception exe)
            {
                exe.Message.ToString();
            }
            try
            {
                // Same press-and-hold behaviour as the old-PIN icon, applied to the new-PIN field.
                npeyeicon.Touch += (s, e) =>
                {
                    bool handled = false;
                    if (e.Event.Action == MotionEventActions.Down)
                    {


                        newpin.InputType = InputTypes.NumberVariationPassword;
                        handled = true;

                    }
                    else if (e.Event.Action == MotionEventActions.Up)
                    {
                        newpin.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                        handled = true;
                    }
                    e.Handled = handled;
                };
            }
            catch (Exception exe)
            {
                exe.Message.ToString();
            }
            try
            {
                // Same press-and-hold behaviour again, applied to the confirm-PIN field.
                cpeyeicon.Touch += (s, e) =>
                {
                    bool handled = false;
                    if (e.Event.Action == MotionEventActions.Down)
                    {


                        confirmpin.InputType = InputTypes.NumberVariationPassword;
                        handled = true;

                    }
                    else if (e.Event.Action == MotionEventActions.Up)
                    {
                        confirmpin.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                        handled = true;
                    }
                    e.Handled = handled;
                };
            }
            catch (Exception exe)
            {
                exe.Message.ToString();
            }

        }
        /// <summary>
        /// Back does not call base, so closing is left to the view model's DoCancel.
        /// </summary>
        public override void OnBackPressed()
        {

            ((ChangePinViewModel)this.ViewModel).DoCancel();
        }

        /// <summary>
        /// Paired with OnPause; because OnPause unregisters the receiver and clears the field, each
        /// resume starts with no receiver recorded.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                // A new receiver for incoming SMS is registered on every resume.
                var intentfilter = new IntentFilter("android.provider.Telephony.SMS_RECEIVED");
                SmsReceiver receiver = new SmsReceiver();
                RegisterReceiver(receiver, intentfilter);
                // Recorded only after RegisterReceiver returns, so OnPause unregisters only a
                // receiver that was actually registered.
                smsReceiver = receiver;
                // A non-empty verification code is copied into OldPin each time the screen
                // resumes, overwriting whatever the field held.
                if (ApiConstants.verificationCode != "")
                {
                    string path1 = ApiConstants.verificationCode;
                    ((ChangePinViewModel)this.ViewModel).OldPin = path1;

                }
            }
            catch(Exception ex)
            {
                ex.Message.ToString();
            }
        }

        protected override void OnPause()
        {
            // The null check covers a resume that never recorded a receiver, and clearing the
            // field afterwards keeps a second pause from unregistering the same receiver twice.
            if (smsReceiver != null)
            {
                UnregisterReceiver(smsReceiver);
                smsReceiver = null;
            }
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            // Matches the subscription in OnCreate, so the static event no longer references this
            // activity after it is destroyed.
            ChangePinViewModel.PwdLoader -= ViewLoaderclickdone;
            Finish();
            base.OnDestroy();
        }
    }
}

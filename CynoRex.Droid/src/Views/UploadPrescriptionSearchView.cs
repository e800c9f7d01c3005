/*
 * Lets the user pick a from date and a to date for a prescription search, writing each choice into
 * shared ApiConstants fields. Tapping a date TextView sets startdateclicked and opens a dialog by
 * id. OnCreateDialog builds that dialog, and its callback shows the date as dd/MM/yyyy and stores
 * it as yyyy-MM-dd.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using CynoRex.PCLUtils;
using MvvmCross.Droid.Views;
using System;

namespace CynoRex.Droid.Views
{
	[Activity(Theme = "@android:style/Theme.Holo.Light.NoActionBar", Label = "UploadPrescriptionSearchView")]
	public class UploadPrescriptionSearchView : MvxActivity
	{
		TextView FromDate, ToDate;
		/// <summary>
		/// Both start as DateTime.MinValue, so each dialog is first built at year 1, month index 0,
		/// day 1 before being moved to today.
		/// </summary>
		DateTime date, RegDate;
		private const int DATE_DIALOG_ID = 0;
		private const int To_DATE_DIALOG_ID = 1;
		/// <summary>
		/// Records which field opened the last dialog; each date-set callback writes only when this
		/// matches its own field.
		/// </summary>
		bool startdateclicked = false;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.UploadPrescriptionSeachScreen);
			initcomponent();
		}

		public void initcomponent()
		{
			FromDate = FindViewById<TextView>(Resource.Id.From_date);
			ToDate = FindViewById<TextView>(Resource.Id.To_date);
			FromDate.Click += (a, b) =>
			{
				startdateclicked = true;
				ShowDialog(DATE_DIALOG_ID);
			};

			ToDate.Click += (a, b) =>
			{
				startdateclicked = false;
				ShowDialog(To_DATE_DIALOG_ID);
			};
		}


		/// <summary>
		/// Android's managed dialogs call this once per id and then reuse the dialog, so the reset
		/// to today happens only on first opening.
		/// </summary>
		protected override Android.App.Dialog OnCreateDialog(int id)
		{
			switch (id)
			{
				case DATE_DIALOG_ID:
					var frmDate = new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
					var mindate = DateTime.Today;
					frmDate.UpdateDate(mindate);
					return frmDate;
				case To_DATE_DIALOG_ID:
					var todate = new DatePickerDialog(this, To_OnDateSet, RegDate.Year, RegDate.Month - 1, RegDate.Day);
					var Maxdate = DateTime.Today;
					todate.UpdateDate(Maxdate);
					return todate;
			}
			return null;
		}

		void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			date = e.Date;
			if (startdateclicked)
			{
				FromDate.Text = date.ToString("dd/MM/yyyy");
				ApiConstants.PrescriptionSearch_FromDate = date.ToString("yyyy-MM-dd");
			}
		}

		void To_OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			RegDate = e.Date;
			if (!startdateclicked)
			{
				ToDate.Text = RegDate.ToString("dd/MM/yyyy");
				ApiConstants.PrescriptionSearch_ToDate = RegDate.ToString("yyyy-MM-dd");
			}
		}
	}
}

/*
 * Writes locally stored media file paths back into database rows through the shared connection
 * ApiConstants._gbconnection. There are two styles. The Update-style methods hand a whole row
 * object to the connection, so every field it carries is saved. The _Query methods run one
 * parameterized UPDATE that changes only photolargelocalfilepath for a single id and report
 * success as a bool.
 */
using System;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.PCLUtils
{
	public class SaveDataToDB
	{

		public static void UpdatePhotoPath(photopost refreshRow)
		{
			// The whole refreshRow object is passed on, so the caller must load or build the full
			// row first, not just set the path.
			ApiConstants._gbconnection.Update(refreshRow);
		}

		public static bool UpdateMySelfPhotoPath_Query(string largeurl, int photopostid)
		{
			bool result = false;
			try
			{
				// The ? placeholders are bound in order: largeurl is the first and photopostid is
				// the second.
				ApiConstants._gbconnection.Execute("Update photopost set photolargelocalfilepath = ? where photopostid = ?", largeurl, photopostid);
				// True means Execute did not throw. It is still true when no row has that
				// photopostid.
				result = true;

			}
			catch (Exception ex)
			{
				result = false;
			}
			return result;
		}

		public static void UpdateAudioPath(audiopost refreshRow)
		{
			ApiConstants._gbconnection.Update(refreshRow);
		}

		public static void UpdateVideoPath(videopost refreshRow)
		{
			ApiConstants._gbconnection.Update(refreshRow);
		}


		public static void RN_UpdatePhotoPath(rnphotopost refreshRow)
		{
			ApiConstants._gbconnection.Update(refreshRow);
		}

		public static bool UpdateRNPhotoPath_Query(string largeurl, int photopostid)
		{
			bool result = false;
			try
			{
				// Same as UpdateMySelfPhotoPath_Query, but against the rnphotopost table.
				ApiConstants._gbconnection.Execute("Update rnphotopost set photolargelocalfilepath = ? where photopostid = ?", largeurl, photopostid);
				result = true;

			}
			catch (Exception ex)
			{
				result = false;
			}
			return result;
		}

		public static void RN_UpdateAudioPath(rnaudiopost refreshRow)
		{
			ApiConstants._gbconnection.Update(refreshRow);
		}

		public static void RN_UpdateVideoPath(rnvideopost refreshRow)
		{
			ApiConstants._gbconnection.Update(refreshRow);
		}

		public static bool UpdateMyReportsPhotoPath_Query(string largeurl, int ReportPhotoId)
		{
			bool result = false;
			try
			{
				// Matches on ReportPhotoId, not photopostid. Like the other _Query methods, it
				// returns false only if Execute throws.
				ApiConstants._gbconnection.Execute("Update MyReportPhotos set photolargelocalfilepath = ? where ReportPhotoId = ?", largeurl, ReportPhotoId);
				result = true;

			}
			catch (Exception ex)
			{
				result = false;
			}
			return result;
		}

		public static bool UpdateMyPrescriptionAttachmentsPhotoPath_Query(string largeurl, int PhotoId)
		{
			bool result = false;
			try
			{
				// The PhotoId argument is matched against prescriptionattachmentid.
				ApiConstants._gbconnection.Execute("Update uploadprescriptionattachments set photolargelocalfilepath = ? where prescriptionattachmentid = ?", largeurl, PhotoId);
				result = true;

			}
			catch (Exception ex)
			{
				result = false;
			}
			return result;
		}
	}
}

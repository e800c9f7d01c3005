// Stands in for the app's backend web API: the health records a user saves (blood pressure, BMI,
// blood sugar, cholesterol, allergies, habits; jobs 17-21) and the rows the User/ reads answer with.
// Categories and colours come from the band lists of Data/masters.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<BloodPressure> BloodPressures { get; } = new Table<BloodPressure>();
        public Table<Bmi> Bmis { get; } = new Table<Bmi>();
        public Table<BloodSugar> BloodSugars { get; } = new Table<BloodSugar>();
        public Table<Cholesterol> Cholesterols { get; } = new Table<Cholesterol>();
        public Table<Allergy> Allergies { get; } = new Table<Allergy>();
        public Table<Habits> Habits { get; } = new Table<Habits>();

        /// <summary>
        /// The row of the band list listName (for the given reading) that value falls in: the last
        /// one whose From is not above it; null for a value not given (0).
        /// </summary>
        public JsonNode Band(string listName, string reading, decimal value)
        {
            if (value <= 0) return null;
            return Masters[listName].AsArray().LastOrDefault(r => (reading == null || (string)r["Reading"] == reading) && (decimal)r["From"] <= value);
        }
    }

    /// <summary>A saved health record of one user; Date is the day observed, Comments its text.</summary>
    public class HealthRecord : Row
    {
        public int UserId { get; set; }
        public string Date { get; set; } = "";
        public string Comments { get; set; } = "";
        public int CommentId { get; set; }
    }

    public class BloodPressure : HealthRecord
    {
        public decimal Systolic { get; set; }
        public decimal Diastolic { get; set; }
        public int CategoryId { get; set; }
    }

    public class Bmi : HealthRecord
    {
        public string Height { get; set; } = "";
        public string Weight { get; set; } = "";
        public int HeightUomId { get; set; }
        public int WeightUomId { get; set; }
        public decimal Value { get; set; }
    }

    public class BloodSugar : HealthRecord
    {
        public decimal Fasting { get; set; }
        public decimal PP { get; set; }
        public decimal Random { get; set; }
        public int DiabeticTypeId { get; set; }
        public int ProcedureId { get; set; }
        public int Range { get; set; }
    }

    public class Cholesterol : HealthRecord
    {
        public decimal HDL { get; set; }
        public decimal LDL { get; set; }
        public decimal Triglycerides { get; set; }
        public decimal Total { get; set; }
        public int CholesterolId { get; set; }
    }

    /// <summary>An allergy: Date is the day first observed, Comments the remarks.</summary>
    public class Allergy : HealthRecord
    {
        public int AllergyId { get; set; }
        public int SeverityId { get; set; }
    }

    /// <summary>One row per user, changed by each save.</summary>
    public class Habits : HealthRecord
    {
        public string Smoker { get; set; } = "";
        public string Alcohol { get; set; } = "";
        public int ConsumptionId { get; set; }
    }

    /// <summary>The rows the User/ health reads answer with, with the names the client reads.</summary>
    public static class Health
    {
        public static decimal Number(this JsonObject body, string name)
        {
            return decimal.TryParse(body.Text(name), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ? value : 0;
        }

        /// <summary>The user's records changed since the posted RefreshDateTime, newest first.</summary>
        public static List<T> Since<T>(Table<T> table, JsonObject body) where T : HealthRecord
        {
            int user = body.Int("UserID");
            string since = body.Text("RefreshDateTime");
            return table.Where(r => r.UserId == user && string.CompareOrdinal(r.RefreshDateTime, since) >= 0).OrderByDescending(r => r.Id).ToList();
        }

        /// <summary>BMI from height and weight in their units (kg / m²), to two places.</summary>
        public static decimal BmiOf(Store store, Bmi r)
        {
            decimal factor(int uomId) => (decimal)store.Masters["objUOMMasterList"].AsArray().First(u => (int)u["UnitsOfMeasurementID"] == uomId)["ConversionFactor"];
            decimal metres = decimal.Parse(r.Height, CultureInfo.InvariantCulture) * factor(r.HeightUomId);
            return Math.Round(decimal.Parse(r.Weight, CultureInfo.InvariantCulture) * factor(r.WeightUomId) / (metres * metres), 2);
        }

        static string Text(JsonNode band, string name) => (string)band?[name] ?? "";

        static int Id(JsonNode band, string name) => (int?)band?[name] ?? 0;

        static string Comment(Store store, HealthRecord r) => store.MasterName("objHealthCommentMasterList", "HealthCommentMasterId", r.CommentId, "HealthCommentName");

        public static object Read(Store store, BloodPressure r)
        {
            JsonNode s = store.Band("objBloodPressureMasterList", "Systolic", r.Systolic), d = store.Band("objBloodPressureMasterList", "Diastolic", r.Diastolic);
            return new
            {
                UserID = r.UserId, r.RefreshDateTime, Languagetype = "English", BloodPressureInfoID = r.Id, r.Systolic, r.Diastolic,
                BPcategoryID = r.CategoryId, BPcategoryName = "", BloodPressureMasterID = Id(s, "BloodPressureMasterID"),
                ColourCodes = Text(s, "ColourCodes"), Category = Text(s, "Category"), DateOfObservation = r.Date, CreatedBy = r.UserId,
                UpdatedBy = r.UserId, Comments = Comment(store, r), CommentID = r.CommentId,
                DiastolicColourCodes = Text(d, "ColourCodes"), DiastolicCategory = Text(d, "Category"),
            };
        }

        public static object Read(Store store, Bmi r)
        {
            JsonNode band = store.Band("objBMIMasterList", null, r.Value);
            string uom(int id, string name) => store.MasterName("objUOMMasterList", "UnitsOfMeasurementID", id, name);
            return new
            {
                BMIInfoID = r.Id, UserID = r.UserId, r.Height, r.Weight, r.HeightUomId, r.WeightUomId,
                HeightUomName = uom(r.HeightUomId, "UnitsOfMeasurementName"), WeightUomName = uom(r.WeightUomId, "UnitsOfMeasurementName"),
                BMIValue = r.Value, DateOfMeasurement = r.Date, WeightCategory = Text(band, "WeightCategory"),
                AssociatedHealthRisk = Text(band, "AssociatedHealthRisk"), HeightUomSymbol = uom(r.HeightUomId, "UOMSymbol"),
                WeightUomSymbol = uom(r.WeightUomId, "UOMSymbol"), ColourCodes = Text(band, "ColourCodes"), CreatedBy = r.UserId,
                UpdatedBy = r.UserId, r.RefreshDateTime, Languagetype = "English", r.Comments,
            };
        }

        public static object Read(Store store, BloodSugar r)
        {
            JsonNode f = store.Band("objDiabeticReadingMasterList", "Fasting", r.Fasting), pp = store.Band("objDiabeticReadingMasterList", "PP", r.PP);
            return new
            {
                DiabeticInfoId = r.Id, r.UserId, FastingReading = r.Fasting, PPReading = r.PP, RandomReading = r.Random,
                r.ProcedureId, ProcedureName = "", r.DiabeticTypeId, DiabeticTypeName = "", DiabeticReadingID = Id(f, "DiabeticReadingID"),
                Level = Text(f, "Level"), Risk = Text(f, "Risk"), ColorCodes = Text(f, "ColorCodes"), r.Range, DateofObservation = r.Date,
                CreatedBy = r.UserId, UpdatedBy = r.UserId, r.RefreshDateTime, LanguageType = "English",
                PPLevel = Text(pp, "Level"), PPRisk = Text(pp, "Risk"), PPColorCodes = Text(pp, "ColorCodes"), Comments = Comment(store, r), CommentID = r.CommentId,
            };
        }

        public static object Read(Store store, Cholesterol r)
        {
            JsonNode band(string reading, decimal value) => store.Band("objCholesterolReadingMasterList", reading, value);
            JsonNode total = band("Total", r.Total), hdl = band("HDL", r.HDL), ldl = band("LDL", r.LDL), tg = band("TG", r.Triglycerides);
            return new
            {
                CholesterolInfoId = r.Id, r.UserId, HDLCholesterol = r.HDL, LDlCholesterol = r.LDL, TriglycerIdes = r.Triglycerides,
                TotaCholesterol = r.Total, r.CholesterolId, CholesterolName = "", Range = Text(total, "Range"),
                CholesterolReadingID = Id(total, "CholesterolReadingID"), ColorCodes = Text(total, "ColorCodes"), r.RefreshDateTime,
                Languagetype = "English", DateofObservation = r.Date, CreatedBy = r.UserId, UpdatedBy = r.UserId, r.Comments,
                CholestorolHDLID = Id(hdl, "CholesterolReadingID"), CholestorolLDLID = Id(ldl, "CholesterolReadingID"),
                CholestorolTGID = Id(tg, "CholesterolReadingID"), HDLRange = Text(hdl, "Range"), HDLColorCodes = Text(hdl, "ColorCodes"),
                LDLRange = Text(ldl, "Range"), LDLColorCodes = Text(ldl, "ColorCodes"), TGRange = Text(tg, "Range"), TGColorCodes = Text(tg, "ColorCodes"),
            };
        }

        public static object Read(Store store, Allergy r)
        {
            return new
            {
                r.UserId, LanguageType = "English", Refreshdatetime = r.RefreshDateTime, AllergiesInfoId = r.Id, r.AllergyId,
                AllergyName = store.MasterName("objAllergyMasterList", "AllergyId", r.AllergyId, "AllergyName"), FirstObservedDate = r.Date,
                r.SeverityId, SeverityName = store.MasterName("objSeverityMasterList", "SeverityId", r.SeverityId, "SeverityName"),
                Remarks = r.Comments, CreatedBy = r.UserId, UpdatedBy = r.UserId,
            };
        }

        public static object Read(Store store, Habits r)
        {
            return new
            {
                HabitsID = r.Id, UserID = r.UserId, r.Smoker, r.Alcohol, r.ConsumptionId,
                ConsumptionName = store.MasterName("objConsumptionMasterList", "ConsumptionID", r.ConsumptionId, "ConsumptionName"),
                CreatedBy = r.UserId, UpdatedBy = r.UserId, Languagetype = "English", r.RefreshDateTime,
            };
        }
    }
}

/*
 * Starts the app as a fresh install and checks that it lands on the login screen and that the
 * local SQLite database has a table for every table class.
 */
using System.Linq;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels.LoginPage;
using Xunit;

namespace CynoRex.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheLoginScreenWithEveryTable()
        {
            var presenter = TestApp.Start();

            Assert.IsType<LoginViewModel>(presenter.Screen<LoginViewModel>());
            var tables = ApiConstants._gbconnection.QueryScalars<string>("select name from sqlite_master where type = 'table'");
            // Only classes in the two table namespaces count, and only those with properties, none
            // typed object or generic; names are matched to SQLite table names ignoring case.
            var expected = typeof(userlogindetails).Assembly.GetTypes().Where(t => t.Namespace == typeof(userlogindetails).Namespace
                || t.Namespace == typeof(CynoRex.Services.DataBase.MasterTables.languagemaster).Namespace).Where(t => t.IsClass && t.GetProperties().Any() && t.GetProperties().All(p => p.PropertyType != typeof(object) && !p.PropertyType.IsGenericType));
            Assert.True(expected.Count() > 150);
            Assert.Empty(expected.Select(t => t.Name).Except(tables, System.StringComparer.OrdinalIgnoreCase));
        }
    }
}

using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;
using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.TerminalEPTE;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace EPTE.Tests.ZENVEREN
{
    internal static class ProviderTable
    {
        /// <summary>
        /// DbProviderFactories reads its table (tests/App.config: the SQL CE stand-in) once. It is
        /// read as the tests load, before the VAT service proxy (System.Web.Services) swaps Mono's
        /// configuration system for one that no longer shows this assembly's .config.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Read() { DbProviderFactories.GetFactoryClasses(); }
    }

    /// <summary>GlobalMidelin is static: the canteen tests run one after another.</summary>
    [CollectionDefinition("Canteen")]
    public class CanteenCollection { }

    /// <summary>
    /// A new canteen database Jedalen.sdf (schema from the shipped Jedalen.sql) that the terminal's
    /// canteen settings point at, for LINQ to SQL (.sdf: SQL CE mode) and for the canteen tools
    /// (ODBC DATABASE=). Seeded with the terminal TERM1, kind 1 (Obed) with menus 1 and 2 on Day,
    /// a valid diner (card A1, group 5, norm 2.00 + 0.50 - 0.30) and an expired one (card X9).
    /// The main window is WPF: it is an uninitialized Window1 without toolbar buttons, so its
    /// non-WPF parts (SetToolbarUpText; ShowErrorTriangel catches its own failure) run.
    /// </summary>
    [Collection("Canteen")]
    public abstract class CanteenDatabase : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "epte-canteen-" + Guid.NewGuid().ToString("N"));
        /// <summary>Ordering on a day closes at 00:00 of the day before: Day (today + 2) is the first open day.</summary>
        protected static readonly DateTime Day = DateTime.Today.AddDays(2);
        protected const int AllDays = 127 + 127 * 65536;

        protected CanteenDatabase()
        {
            Directory.CreateDirectory(folder);
            string bin = AppDomain.CurrentDomain.BaseDirectory, sdf = Path.Combine(folder, "Jedalen.sdf");
            File.Copy(Path.Combine(bin, "Data", "Jedalen.sql"), Path.Combine(folder, "Jedalen.sql"));
            Config config = Config.Load(Path.Combine(folder, "configEPTE.xml"));
            config.EatConfig.ParametersMidelinDataContext.DataSource = sdf;
            config.EatConfig.ParametersODBCDataContext.InitialCatalog = sdf;
            Manager.Config = config;
            Manager.MManS = new MessageManager();
            Window1 window = (Window1)FormatterServices.GetUninitializedObject(typeof(Window1));
            FieldInfo buttons = typeof(Window1).GetField("controlButtons", BindingFlags.NonPublic | BindingFlags.Instance);
            buttons.SetValue(window, Activator.CreateInstance(buttons.FieldType));
            Manager.MainWindow = window;
            MidelinDataContext.ConnectionString = config.EatConfig.ParametersMidelinDataContext.ConnectionString;

            string settings = "Objed.ZnRezia=1\r\nObjed.ZnSocPrisp=2";
            foreach (string d in new[] { "Pondelok", "Utorok", "Streda", "Stvrtok", "Piatok", "Sobota", "Nedela" })
                settings += "\r\nTerminal.KoniecObj.Cas." + d + "=00:00\r\nTerminal.KoniecObj.Den." + d + "=1";
            Exec("INSERT INTO Jed_firma (firma, nastav) VALUES ('Jedáleň', @p0)", settings);
            Exec("INSERT INTO Jed_druhy (druh_id, maska, nazov, typ, poradie) VALUES (1, 'OBED', 'Obed', 1, 1), (9, 'TERM1', 'Terminál', 52, 0)");
            Exec("INSERT INTO Jed_jedla (jedlo_id, jedlist_id, druh_id, den, poradie, nadpis) VALUES (11, 1, 1, @p0, 1, 'Rezeň'), (12, 1, 1, @p0, 2, 'Halušky')", Day);
            Exec("INSERT INTO Jed_stravnici (strav_id, cislo, meno, priez, dat_nast, dat_ukonc, mn_max, jedlo_obj, uhrad_kred, uhrad_neuh, uhrad_neuc) " +
                 "VALUES (1, '0001', 'Ján', 'Novák', @p0, @p1, 2, @p2, 10, 2.5, 4), (2, '0002', 'Eva', 'Stará', @p0, @p0, 2, @p2, 0, 0, 0)", DateTime.Today.AddYears(-1), DateTime.Today.AddYears(1), AllDays);
            Exec("INSERT INTO Jed_stravprop (prop_typ, strav_id, hodnota) VALUES (1, 1, 'A1'), (1, 2, 'X9')");
            Exec("INSERT INTO Jed_stravskup (strav_id, skup_id) VALUES (1, 5)");
            Exec("INSERT INTO Jed_normy (druh_id, cena, dat_od, dat_do, skup_id, rezia, soc_prisp) VALUES (1, 2, @p0, @p1, 5, 0.5, 0.3)", DateTime.Today.AddYears(-1), DateTime.Today.AddYears(1));

            GlobalMidelin.LogedUser = null;
            GlobalMidelin.EatChanges.Clear();
            GlobalMidelin.CachedClossetDays.Clear();
            GlobalMidelin.GlobalSettings = null;
            GlobalMidelin.LastCardCode = null;
            GlobalMidelin.InitializeJedalenTools();
        }

        /// <summary>Runs SQL with @p0, @p1, ... on the canteen database; a SELECT gives its first value.</summary>
        protected object Exec(string sql, params object[] values)
        {
            using (SqlCeConnection con = new SqlCeConnection("Data Source=\"" + Path.Combine(folder, "Jedalen.sdf") + "\""))
            using (SqlCeCommand cmd = new SqlCeCommand(sql, con))
            {
                con.Open();
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            GlobalMidelin.DestroyJedalenTools();
            Assert.False(GlobalMidelin.isInitializedJedalenTools);
            Directory.Delete(folder, true);
        }
    }
}

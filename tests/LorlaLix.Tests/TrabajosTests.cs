/*
 * Integration tests that write fixture rows straight into PostgreSQL and read them back through
 * the library's jobs, which reach the data through the SQL Server stub. Parallel runs are off
 * because every test empties the same tables in its constructor, and xUnit builds a new instance
 * per test, so that truncate runs before each one. Ejecutar sends one statement with positional
 * parameters, Insertar builds an insert on it, and Ahorros and Prestamos seed the savings and loan
 * rows that several tests share.
 */
using System;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorlaLix.Tests
{
    /// <summary>
    /// Each job through the library over the SQL Server stand-in, on rows that the test puts into
    /// PostgreSQL. Needs the services and settings that stubs/iniciar.sh starts and exports.
    /// </summary>
    public class TrabajosTests
    {
        static readonly DateTime Desde = new DateTime(2024, 1, 1), Hasta = new DateTime(2024, 3, 31);

        public TrabajosTests()
        {
            Ejecutar("truncate CorreoOficial, maeasoc, salaho, movaho, salpres, movpres");
        }

        /// <summary>
        /// Each call opens its own connection and binds the values in order as $1, $2 and so on. A
        /// null is not a string, so it takes the second branch and is sent as DBNull;
        /// Prestamos(null) relies on this to store a null branch.
        /// </summary>
        static void Ejecutar(string sql, params object[] valores)
        {
            using NpgsqlConnection conexion = new NpgsqlConnection(Environment.GetEnvironmentVariable("CONEXION_PG"));
            conexion.Open();
            using NpgsqlCommand comando = new NpgsqlCommand(sql, conexion);
            // Text goes untyped, so that PostgreSQL reads a date from it where the column is a date.
            foreach (object valor in valores)
                comando.Parameters.Add(valor is string ? new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = valor }
                    : new NpgsqlParameter { Value = valor ?? DBNull.Value });
            comando.ExecuteNonQuery();
        }

        static void Insertar(string tabla, params object[] valores)
        {
            // There is no column list, so values must follow the table's column order; two values
            // give insert into salaho values ($1, $2).
            Ejecutar($"insert into {tabla} values ({string.Join(", ", valores.Select((v, i) => "$" + (i + 1)))})", valores);
        }

        // Withdrawals of line 3 on both ends of the range, and what must be left out: a deposit, a
        // withdrawal of line 5, and withdrawals before and after the range.
        static void Ahorros()
        {
            Insertar("salaho", "3-001", "3");
            Insertar("salaho", "3-002", "3");
            Insertar("salaho", "5-001", "5");
            Insertar("movaho", "3-001", 1, "2024-01-01", 2, 100m);
            Insertar("movaho", "3-001", 2, "2024-01-20", 2, 50.50m);
            Insertar("movaho", "3-002", 3, "2024-03-31", 2, 200m);
            Insertar("movaho", "3-001", 4, "2024-03-10", 1, 999m);
            Insertar("movaho", "5-001", 5, "2024-03-10", 2, 777m);
            Insertar("movaho", "3-002", 6, "2023-12-31", 2, 300m);
            Insertar("movaho", "3-002", 7, "2024-04-01", 2, 400m);
        }

        // P1 is paid off early; P2 still owes; P3 was paid off on its due date, P4 after it, P5 after the range.
        static void Prestamos(string sucursalP1)
        {
            Insertar("maeasoc", "A1", "Ana Perez");
            Insertar("maeasoc", "A2", "Juan Lopez");
            // Values follow the salpres column order; for P1 the three dates are opening, due and
            // last payment, 2024-01-01, 2024-12-31 and 2024-06-30, as the early-payment test
            // checks.
            Insertar("salpres", "P1", "A1", "3", sucursalP1, 1000m, 100m, 0m, "2024-01-01", "2024-12-31", "2024-06-30");
            Insertar("salpres", "P2", "A2", "3", "02", 500m, 50m, 200m, "2024-01-01", "2024-12-31", "2024-05-01");
            Insertar("salpres", "P3", "A2", "5", "02", 500m, 50m, 0m, "2023-06-01", "2024-06-01", "2024-06-01");
            Insertar("salpres", "P4", "A1", "3", "01", 500m, 50m, 0m, "2023-03-01", "2024-03-01", "2024-04-01");
            Insertar("salpres", "P5", "A1", "3", "01", 500m, 50m, 0m, "2024-01-01", "2025-12-31", "2025-01-10");
        }

        [Fact]
        public void ObtenerListaNegra_DevuelveCadaOficial()
        {
            Insertar("CorreoOficial", 1, "oficial@cooperativa.example");
            Insertar("CorreoOficial", 2, "riesgo@cooperativa.example");

            var lista = new dlAlertaCorreoOficial().ObtenerListaNegra();

            Assert.Equal(new[] { (1, "oficial@cooperativa.example"), (2, "riesgo@cooperativa.example") },
                lista.Select(o => (o.IdCorreoOficial, o.CorreoOficial)));
        }

        [Fact]
        public void EnviarCorreoOficial_EnviaUnCorreoATodosLosOficiales()
        {
            Insertar("CorreoOficial", 1, "oficial@cooperativa.example");
            Insertar("CorreoOficial", 2, "riesgo@cooperativa.example");
            // The mailbox is read as a Maildir: files present before the call are set aside, so
            // the one new file is the message sent.
            string buzon = Path.Combine(Environment.GetEnvironmentVariable("BUZON"), "new");
            string[] antes = Directory.GetFiles(buzon);

            new dlAlertaCorreoOficial().EnviarCorreoOficial(new DateTime(2024, 3, 7), "Deposito<br>en efectivo", "Ana Perez", 15000m, "A1", "3-001");

            string correo = File.ReadAllText(Assert.Single(Directory.GetFiles(buzon).Except(antes)));
            // Headers end at the first blank line; the rest is base64, and
            // Convert.FromBase64String skips the leading newlines.
            int cuerpo = correo.IndexOf("\n\n");
            string cabeceras = correo.Substring(0, cuerpo);
            string html = Encoding.UTF8.GetString(Convert.FromBase64String(correo.Substring(cuerpo)));
            Assert.Contains("\nTo: oficial@cooperativa.example, riesgo@cooperativa.example\n", cabeceras);
            Assert.Contains("\nSubject: Alerta riesgo Lavado de Dinero.\n", cabeceras);
            Assert.Contains("Content-Type: text/html", cabeceras);
            // The date comes out as dd/MM/yyyy after a space, and the description reaches the HTML
            // unchanged, so its <br> stays markup.
            Assert.Contains("Con fecha <strong> 07/03/2024</strong> el asociado <strong>Ana Perez</strong> Codigo <strong>A1</strong> en Cuenta: <strong>(3-001)</strong>", html);
            Assert.Contains("Deposito<br>en efectivo", html);
        }

        [Fact]
        public void EnviarCorreoOficial_SinOficialesNoSeEnviaYLanzaExcepcion()
        {
            Assert.Throws<InvalidOperationException>(() =>
                new dlAlertaCorreoOficial().EnviarCorreoOficial(new DateTime(2024, 3, 7), "Deposito", "Ana Perez", 15000m, "A1", "3-001"));
        }

        [Fact]
        public void ObtenerPromedioAnios_PromediaLosRetirosDeLaLinea3()
        {
            Ahorros();

            var lista = new ConsultaRetirosAhorros().ObtenerPromedioAnios(Desde, Hasta);

            Assert.Equal(new[] { ("3", 2024, 116.83m) }, lista.Select(p => (p.LineaAho, p.axo, p.PromedioRet)));
        }

        [Fact]
        public void ObtenerPromedioMes_PromediaCadaMes()
        {
            Ahorros();

            var lista = new ConsultaRetirosAhorros().ObtenerPromedioMes(Desde, Hasta);

            // January is (100 + 50.50) / 2 = 75.25 and March 200; February has no withdrawals and
            // gives no row, not a zero row.
            Assert.Equal(new[] { ("3", 2024, 1, 75.25m), ("3", 2024, 3, 200m) }, lista.Select(p => (p.LineaAho, p.axo, p.mes, p.PromedioRet)));
        }

        [Fact]
        public void ObtenerPromedioporDia_PromediaCadaDiaConAmbosExtremos()
        {
            Ahorros();

            var lista = new ConsultaRetirosAhorros().ObtenerPromedioporDia(Desde, Hasta, "3");

            // Both ends are kept: 2024-01-01 and 2024-03-31 appear, while 2023-12-31 and
            // 2024-04-01 do not.
            Assert.Equal(new[] { ("3", 2024, 1, 1, 100m), ("3", 2024, 1, 20, 50.50m), ("3", 2024, 3, 31, 200m) },
                lista.Select(p => (p.LineaAho, p.axo, p.mes, p.dia, p.PromedioRet)));
        }

        [Fact]
        public void ObtenerComparativoDosMeses_ComparaElMesInicialConElFinal()
        {
            Ahorros();

            var fila = Assert.Single(new ConsultaRetirosAhorros().ObtenerComparativoDosMeses(Desde, Hasta, "3"));

            // The first month sums 100 + 50.50 = 150.50 over 2 withdrawals, 75.25 each; the last
            // month is one withdrawal of 200.
            Assert.Equal(("3", 150.50m, 2, 75.25m, 200m, 1, 200m), (fila.Linea, fila.TotalRetiInicial, fila.CantidInic,
                fila.PromedioInicial, fila.TotalRetiFinal, fila.CantidadFinal, fila.PromedioFinal));
        }

        [Fact]
        public void ObtenerComparativoDosMeses_MesSinRetirosDaCeros()
        {
            Ahorros();

            var fila = Assert.Single(new ConsultaRetirosAhorros().ObtenerComparativoDosMeses(new DateTime(2024, 2, 10), Hasta, "3"));

            Assert.Equal((0m, 0, 0m, 200m, 1), (fila.TotalRetiInicial, fila.CantidInic, fila.PromedioInicial, fila.TotalRetiFinal, fila.CantidadFinal));
        }

        [Fact]
        public void ObtenerConsultaCobro_DevuelveLosPagosDeLaLinea()
        {
            Prestamos("01");
            Insertar("movpres", "P1", 10, "2024-02-01", 2, 100m, 10m, 0m);
            Insertar("movpres", "P1", 11, "2024-02-01", 1, 1000m, 0m, 0m);
            Insertar("movpres", "P2", 12, "2024-03-01", 2, 50m, 5.25m, 1m);
            Insertar("movpres", "P3", 13, "2024-03-01", 2, 50m, 5m, 0m);
            Insertar("movpres", "P1", 14, "2024-04-01", 2, 100m, 10m, 0m);

            var tabla = new UifReportes().ObtenerConsultaCobro("3", Desde, Hasta);

            Assert.Equal(2, tabla.Rows.Count);
            // The last column is capital plus interest plus other: 100 + 10 + 0 = 110, and 50 +
            // 5.25 + 1 = 56.25 for P2.
            Assert.Equal(new object[] { new DateTime(2024, 2, 1), "P1", "Ana Perez", 10, 100m, 10m, 0m, 110m }, tabla.Rows[0].ItemArray);
            Assert.Equal(new object[] { new DateTime(2024, 3, 1), "P2", "Juan Lopez", 12, 50m, 5.25m, 1m, 56.25m }, tabla.Rows[1].ItemArray);
        }

        [Fact]
        public void ObtenerCancelacionAnticipada_SoloLosPagadosAntesDelVencimiento()
        {
            Prestamos("01");

            // Only P1 qualifies: P2 still has a balance, P3 was paid on its due date, P4 after it,
            // and P5's last payment falls after the range end.
            var c = Assert.Single(new UifReportes().ObtenerCancelacionAnticipada(Desde, new DateTime(2024, 12, 31)));

            Assert.Equal((1, "P1", "Ana Perez", new DateTime(2024, 6, 30), 1000m, 100m, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)),
                (c.Id, c.Codigopre, c.Nombre, c.Fech_Ult, c.Monto, c.Cuota, c.Apertura, c.Vencimiento));
            // 2024 is a leap year, yet 2024-01-01 to 2024-12-31 is 365 days and to 2024-06-30 is
            // 181; 181 / 365 = 0.49589, given as 49.59 percent. FechaCalculo is expected to be the
            // day the test runs.
            Assert.Equal((365, 181, 49.59m, DateTime.Today, "01"), (c.DiasTotal, c.DiasCancela, c.PorcentajeTranscurrido, c.FechaCalculo, c.Sucursal));
        }

        [Fact]
        public void ObtenerCancelacionAnticipada_SucursalNulaLanzaExcepcion()
        {
            Prestamos(null);

            // The null branch stored for P1 makes the library's read of that column throw
            // SqlNullValueException.
            Assert.Throws<SqlNullValueException>(() => new UifReportes().ObtenerCancelacionAnticipada(Desde, new DateTime(2024, 12, 31)));
        }
    }
}

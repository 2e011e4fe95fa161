/*
 * Reads alert recipients and withdrawal statistics from a database through an
 * ActualizacionEntreSucursalesOffLine.EnvioYRecepcion helper, and sends an HTML alert e-mail.
 * dlAlertaCorreoOficial.EnviarCorreoOficial builds the message, calls ObtenerListaNegra to load
 * every address in the CorreoOficial table as a recipient, and sends it over SMTP with the host
 * and port taken from environment variables. ConsultaRetirosAhorros runs the stored procedure
 * sp_AhorrosRetiroPromedio in four modes, passing the mode number as the third argument, and maps
 * each result row into a PromedioAnios or ConsultaRetirosComparacionDosMeses object. Each query
 * method opens its own connection, reads columns by position, and returns a list that is empty
 * when no rows come back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Data.SqlClient;
namespace LorlaLix
{
    /// <summary>
    /// One row of the CorreoOficial table: its id and the address that EnviarCorreoOficial adds as
    /// a recipient.
    /// </summary>
    public class AlertaCorreoOficial
    {
        int m_IdCorreoOficial;
        string m_CorreoOficial;

        public int IdCorreoOficial
        {
            get
            {
                return m_IdCorreoOficial;
            }
            set
            {
                m_IdCorreoOficial = value;
            }

        }

        public string CorreoOficial
        {
            get
            {
                return m_CorreoOficial;
            }
            set
            {
                m_CorreoOficial = value;
            }

        }

    }

    public class dlAlertaCorreoOficial
    {
        /// <summary>
        /// Each instance holds its own helper, which supplies the connection and command objects
        /// for every query in this class.
        /// </summary>
        ActualizacionEntreSucursalesOffLine.EnvioYRecepcion _mydb = new ActualizacionEntreSucursalesOffLine.EnvioYRecepcion();
        
        /// <summary>
        /// Returns every row of CorreoOficial in the order the database yields them, with no
        /// filtering; a NULL in either column makes GetInt32 or GetString throw, and an empty table
        /// gives an empty list.
        /// </summary>
        public List<AlertaCorreoOficial> ObtenerListaNegra()
        {

            List<AlertaCorreoOficial> lista = new List<AlertaCorreoOficial>();

            using SqlConnection cnn = _mydb.ConexionSQL();

            // ComandoSQL receives the connection here, so unlike the methods of
            // ConsultaRetirosAhorros no separate Connection assignment follows.
            IDbCommand dbcmd = _mydb.ComandoSQL(cnn);

            dbcmd.CommandText = "select IdCorreoOficial, CorreoOficial from CorreoOficial ";

            // The connection must be open before ExecuteReader; the using declaration still
            // disposes it if reading throws before the Close below is reached.
            cnn.Open();

            using IDataReader dbreader = dbcmd.ExecuteReader();

            while (dbreader.Read())
            {
                AlertaCorreoOficial item = new AlertaCorreoOficial();
                item.IdCorreoOficial = dbreader.GetInt32(0);
                item.CorreoOficial = dbreader.GetString(1);
                lista.Add(item);
            }

            cnn.Close();
            return lista;
        }


        /// <summary>
        /// Builds and sends one HTML alert to all addresses returned by ObtenerListaNegra; the
        /// parameters are inserted into the body as given, and any failure from the query or from
        /// SmtpClient.Send propagates to the caller.
        /// </summary>
        public void EnviarCorreoOficial(DateTime pFecha, String pMensaje, string pNombreAsociado, decimal pValor, string pCodigoAsociado, string pCuenta)
        {
            //Creamos un nuevo Objeto de mensaje
            using System.Net.Mail.MailMessage mmsg = new System.Net.Mail.MailMessage();

            //Correo electronico desde la que enviamos el mensaje

            string Email = "notificaciones@correo.example";
            string pass = "<SMTP_PASSWORD>";

            // Example: a pFecha of 5 March 2024 renders as 05/03/2024 through the dd/MM/yyy
            // pattern, and a pValor of 1500 renders with the current culture's currency symbol and
            // two decimals, such as $1,500.00 under an en-US culture.
            string cuerpoMail = "<strong>Alerta Riesgo de Lavado de Dinero</strong>" + "<br>" +
            "<br>" + "Con fecha <strong> "+ pFecha.ToString("dd/MM/yyy") +"</strong> el asociado <strong>" + pNombreAsociado + "</strong>" + " Codigo "
            + "<strong>" +  pCodigoAsociado + "</strong> "+"en Cuenta: <strong>("+pCuenta+")</strong>"+
            " ha realizado una operación de riesgo:<br><br>" + pMensaje + "<br><br> Valor: <strong>" + pValor.ToString("C2") + "</strong> ";
            mmsg.From = new MailAddress(Email);


            // Recipients are loaded at send time, so changes to CorreoOficial take effect on the
            // next alert; if the table is empty the To list stays empty and Send throws because
            // the message has no recipient.
            List<AlertaCorreoOficial> ListaOficial = ObtenerListaNegra();


            foreach (AlertaCorreoOficial item in ListaOficial)
            {

                // MailAddressCollection.Add parses the string, so a malformed address in the table
                // throws FormatException here, before anything is sent.
                mmsg.To.Add(item.CorreoOficial);
            }

            mmsg.Subject = "Alerta riesgo Lavado de Dinero.";
            mmsg.Body = cuerpoMail;
            mmsg.IsBodyHtml = true;
            mmsg.Priority = System.Net.Mail.MailPriority.Normal;
            
            //Configuracion del SMTP
            using SmtpClient cliente = new SmtpClient();
            
            // Without SMTP_SERVIDOR and SMTP_PUERTO the client falls back to smtp.gmail.com on
            // port 587; a non-numeric SMTP_PUERTO makes int.Parse throw FormatException.
            cliente.Host = Environment.GetEnvironmentVariable("SMTP_SERVIDOR") ?? "smtp.gmail.com"; //Para Gmail "smtp.gmail.com";
            cliente.Port = int.Parse(Environment.GetEnvironmentVariable("SMTP_PUERTO") ?? "587"); //Para Gmail "587";
            cliente.EnableSsl = true; //Para Gmail "true";
            // Credentials is assigned after UseDefaultCredentials because setting
            // UseDefaultCredentials to true replaces Credentials with the default network
            // credentials; in this order the explicit account and password are what the server
            // receives.
            cliente.UseDefaultCredentials = true;
            cliente.Credentials = new System.Net.NetworkCredential(Email, pass); //Cuenta de correo

            //Enviar el mensaje
                cliente.Send(mmsg);

        }
    }

    /// <summary>
    /// Result row shared by the yearly, monthly and daily average queries; fields a query does not
    /// read keep their default, so mes and dia stay 0 after ObtenerPromedioAnios, and dia stays 0
    /// after ObtenerPromedioMes.
    /// </summary>
    public class PromedioAnios
    {
        string m_LineaAho;
        int m_axo;
        int m_mes;
        int m_dia;
        decimal m_PromedioRet;

        public string LineaAho
        {
            set { this.m_LineaAho = value;}
            get { return this.m_LineaAho;}
        }

        public int axo
        {
            set { this.m_axo = value;}
            get { return this.m_axo;}
        }

        public int mes
        {
            set { this.m_mes = value;}
            get { return this.m_mes;}
        }

       public int dia
        {
            set { this.m_dia = value;}
            get { return this.m_dia;}
        }

        public decimal PromedioRet
        {
            set { this.m_PromedioRet = value;}
            get { return this.m_PromedioRet;}
        }
    }


     /// <summary>
     /// One row of the mode 3 comparison: totals, counts and averages for an initial and a final
     /// period of one line, filled by ObtenerComparativoDosMeses from columns 0 to 6.
     /// </summary>
     public class ConsultaRetirosComparacionDosMeses
    {
        string m_Linea;
        decimal m_TotalRetiInicial;
        int m_CantidadInicial;
        decimal m_PromedioInicial;
        decimal m_TotalRetiFinal;
        int m_CantidadFinal;
        decimal m_PromedioFinal;

        public string Linea
        {
            set { this.m_Linea = value;}
            get { return this.m_Linea;}
        }

        public decimal TotalRetiInicial
        {
            set { this.m_TotalRetiInicial = value;}
            get { return this.m_TotalRetiInicial;}
        }

        /// <summary>
        /// Backed by m_CantidadInicial despite the shorter property name.
        /// </summary>
        public int CantidInic
        {
            set { this.m_CantidadInicial = value;}
            get { return this.m_CantidadInicial;}
        }

        public decimal TotalRetiFinal
        {
            set { this.m_TotalRetiFinal = value;}
            get { return this.m_TotalRetiFinal;}
        }

        public decimal PromedioInicial
        {
            set { this.m_PromedioInicial = value;}
            get { return this.m_PromedioInicial;}
        }

        public int CantidadFinal
        {
            set { this.m_CantidadFinal = value;}
            get { return this.m_CantidadFinal;}
        }

        public decimal PromedioFinal
        {
            set { this.m_PromedioFinal = value;}
            get { return this.m_PromedioFinal;}
        }
    }

    /// <summary>
    /// Each method runs sp_AhorrosRetiroPromedio with the date range bound as DbType.Date
    /// parameters and a mode number in the third argument; the column layout read afterwards
    /// depends on that mode.
    /// </summary>
    public class ConsultaRetirosAhorros
    {

        ActualizacionEntreSucursalesOffLine.EnvioYRecepcion _mydb = new ActualizacionEntreSucursalesOffLine.EnvioYRecepcion();

        public List<PromedioAnios> ObtenerPromedioAnios(DateTime pDesde, DateTime pHasta)
        {

            List<PromedioAnios> lista = new List<PromedioAnios>();
            

            using IDbConnection cnn = _mydb.Conexion();

            // Comando is created without a connection, so it is attached on the next line before
            // ExecuteReader.
            IDbCommand dbcmd = _mydb.Comando();

            dbcmd.Connection = cnn;
            // Mode 1 with a fixed fourth argument of '3'; rows are read as line, year and average.
            dbcmd.CommandText = "exec [sp_AhorrosRetiroPromedio] @desde, @hasta, 1, \t'3'";
            dbcmd.Parameters.Add(_mydb.Parametro("@desde", DbType.Date, pDesde));
            dbcmd.Parameters.Add(_mydb.Parametro("@hasta", DbType.Date, pHasta));

            cnn.Open();

            using IDataReader dbreader = dbcmd.ExecuteReader();

            while (dbreader.Read())
            {
                PromedioAnios item = new PromedioAnios();
                item.LineaAho = dbreader.GetString(0);
                item.axo = dbreader.GetInt32(1);
                item.PromedioRet = dbreader.GetDecimal(2);
                lista.Add(item);
            }

            cnn.Close();
            return lista;

        }

        public List<PromedioAnios> ObtenerPromedioMes(DateTime pDesde, DateTime pHasta)
        {

            List<PromedioAnios> lista = new List<PromedioAnios>();
            

            using IDbConnection cnn = _mydb.Conexion();

            IDbCommand dbcmd = _mydb.Comando();

            dbcmd.Connection = cnn;
            // Mode 2 adds the month as column 2, which shifts the average to column 3.
            dbcmd.CommandText = "exec [sp_AhorrosRetiroPromedio] @desde, @hasta, 2, \t'3'";
            dbcmd.Parameters.Add(_mydb.Parametro("@desde", DbType.Date, pDesde));
            dbcmd.Parameters.Add(_mydb.Parametro("@hasta", DbType.Date, pHasta));

            cnn.Open();

            using IDataReader dbreader = dbcmd.ExecuteReader();

            while (dbreader.Read())
            {
                PromedioAnios item = new PromedioAnios();
                item.LineaAho = dbreader.GetString(0);
                item.axo = dbreader.GetInt32(1);
                item.mes = dbreader.GetInt32(2);
                item.PromedioRet = dbreader.GetDecimal(3);
                lista.Add(item);
            }

            cnn.Close();
            return lista;

        }

        /// <summary>
        /// pLinea goes to the procedure as a string parameter in the fourth position, instead of
        /// the fixed '3' used by modes 1 and 2.
        /// </summary>
        public List<ConsultaRetirosComparacionDosMeses> ObtenerComparativoDosMeses(DateTime pDesde, DateTime pHasta, string pLinea)
        {

            List<ConsultaRetirosComparacionDosMeses> lista = new List<ConsultaRetirosComparacionDosMeses>();

            using IDbConnection cnn = _mydb.Conexion();

            IDbCommand dbcmd = _mydb.Comando();

            dbcmd.Connection = cnn;
            dbcmd.CommandText = "exec [sp_AhorrosRetiroPromedio] @desde, @hasta, 3, \t@pLinea";
            dbcmd.Parameters.Add(_mydb.Parametro("@desde", DbType.Date, pDesde));
            dbcmd.Parameters.Add(_mydb.Parametro("@hasta", DbType.Date, pHasta));
            dbcmd.Parameters.Add(_mydb.Parametro("@pLinea", DbType.String, pLinea));
             


            cnn.Open();

            using IDataReader dbreader = dbcmd.ExecuteReader();

            while (dbreader.Read())
            {
                ConsultaRetirosComparacionDosMeses item = new ConsultaRetirosComparacionDosMeses();
                item.Linea = dbreader.GetString(0);
                item.TotalRetiInicial = dbreader.GetDecimal(1);
                item.CantidInic = dbreader.GetInt32(2);
                item.PromedioInicial = dbreader.GetDecimal(3);
                item.TotalRetiFinal = dbreader.GetDecimal(4);
                item.CantidadFinal = dbreader.GetInt32(5);
                item.PromedioFinal = dbreader.GetDecimal(6);

                lista.Add(item);
            }

            cnn.Close();

            return lista;

        }

        
        /// <summary>
        /// Mode 4 returns one row per day: line, year, month, day and average in columns 0 to 4.
        /// </summary>
        public List<PromedioAnios> ObtenerPromedioporDia(DateTime pDesde, DateTime pHasta, string pLinea)
        {

            List<PromedioAnios> lista = new List<PromedioAnios>();
            

            using IDbConnection cnn = _mydb.Conexion();

            IDbCommand dbcmd = _mydb.Comando();

            dbcmd.Connection = cnn;
            dbcmd.CommandText = "exec [sp_AhorrosRetiroPromedio] @desde, @hasta, 4, \t@pLinea";
            dbcmd.Parameters.Add(_mydb.Parametro("@desde", DbType.Date, pDesde));
            dbcmd.Parameters.Add(_mydb.Parametro("@hasta", DbType.Date, pHasta));
            dbcmd.Parameters.Add(_mydb.Parametro("@pLinea", DbType.String, pLinea));
             


            cnn.Open();

            using IDataReader dbreader = dbcmd.ExecuteReader();

            while (dbreader.Read())
            {
                PromedioAnios item = new PromedioAnios();

                item.LineaAho = dbreader.GetString(0);
                item.axo = dbreader.GetInt32(1);
                item.mes = dbreader.GetInt32(2);
                item.dia = dbreader.GetInt32(3);
                item.PromedioRet = dbreader.GetDecimal(4);
                lista.Add(item);
            }

            cnn.Close();
            return lista;

        }

    }

    
}

/*
 * Runs two stored procedures over a date range, using the connection, command and parameter
 * objects supplied by the EnvioYRecepcion helper. ObtenerConsultaCobro returns the raw result as a
 * DataTable, while ObtenerCancelacionAnticipada maps each row into a CancelacionAnticipada object.
 * Each method binds its parameters, opens the connection, reads every row and then closes it
 * before returning.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace LorlaLix
{
    public class UifReportes
    {
        /// <summary>
        /// The single source of connections, commands and parameters for both methods.
        /// </summary>
        ActualizacionEntreSucursalesOffLine.EnvioYRecepcion _mydb = new ActualizacionEntreSucursalesOffLine.EnvioYRecepcion();
        public DataTable ObtenerConsultaCobro(string pLinea, DateTime pDesde, DateTime pHasta)
        {
            using SqlConnection conexion = _mydb.Conexion();
            SqlCommand commando = _mydb.Comando();
            commando.Connection = conexion;

            // The batch passes @pLinea, @pDesde and @pHasta to the procedure in that order, and
            // the Parameters.Add calls below supply values for those names.
            commando.CommandText = "exec [sp_CobrosListaCobroDiarioReal] @pLinea, "
                                                 +"	@pDesde, "
                                                 +"	@pHasta";

            commando.Parameters.Add(_mydb.Parametro("@pLinea", DbType.String, pLinea));
            commando.Parameters.Add(_mydb.Parametro("@pDesde", DbType.Date, pDesde));
            commando.Parameters.Add(_mydb.Parametro("@pHasta", DbType.Date, pHasta));
            conexion.Open();

            DataTable newDataTable = new System.Data.DataTable();
            SqlDataReader newSqlDataReader = commando.ExecuteReader();
            // Load copies every row into the table, so the data remains usable after the
            // connection is closed.
            newDataTable.Load(newSqlDataReader);
            // An exception from Open, ExecuteReader or Load skips this Close; the using above
            // then closes the connection.
            conexion.Close();

            return newDataTable;
        }


/// <summary>
/// Obtiene Cancelaciones anticipadas 
/// </summary>
/// <param name="pDesde">Fecha desde</param>
/// <param name="pHasta">Fecha hasta</param>
/// <returns>Datos relevados</returns>
        public List<CancelacionAnticipada> ObtenerCancelacionAnticipada(DateTime pDesde,DateTime pHasta)
        {

            // If the procedure returns no rows, this list is returned empty.
            List<CancelacionAnticipada> newList = new List<CancelacionAnticipada>();
            using SqlConnection conexion = _mydb.Conexion();
            SqlCommand commando = _mydb.Comando();
            commando.Connection = conexion;
            commando.CommandText = "exec [sp_UifRegla3] @pDesde, @pHasta ";

            commando.Parameters.Add(_mydb.Parametro("@pDesde", DbType.Date, pDesde));
            commando.Parameters.Add(_mydb.Parametro("@pHasta", DbType.Date, pHasta));
            conexion.Open();

            using IDataReader newSqlDataReader = commando.ExecuteReader();

            // Columns are read by position, so the procedure's column order must match indexes 0
            // to 12; a null value in any column makes the typed getters throw.
            while (newSqlDataReader.Read())
            {
                CancelacionAnticipada item = new CancelacionAnticipada();

                item.Id = newSqlDataReader.GetInt32(0);
                item.Codigopre = newSqlDataReader.GetString(1);
                item.Nombre = newSqlDataReader.GetString(2);
                item.Fech_Ult = newSqlDataReader.GetDateTime(3);
                item.Monto = newSqlDataReader.GetDecimal(4);
                item.Cuota = newSqlDataReader.GetDecimal(5);
                item.Apertura = newSqlDataReader.GetDateTime(6);
                item.Vencimiento = newSqlDataReader.GetDateTime(7);
                // Convert.ToInt32 accepts any numeric column type, so a decimal 30.0 becomes 30; a
                // null value still throws.
                item.DiasTotal = Convert.ToInt32(newSqlDataReader.GetValue(8));
                item.DiasCancela = Convert.ToInt32(newSqlDataReader.GetValue(9));
                item.PorcentajeTranscurrido = newSqlDataReader.GetDecimal(10);
                item.FechaCalculo = newSqlDataReader.GetDateTime(11);
                item.Sucursal = newSqlDataReader.GetString(12);

                newList.Add(item);
            }       
            // Closing the connection also ends the still-open reader; on an exception inside the
            // loop the usings above close both.
            conexion.Close();

            return newList;
        }

    }
}

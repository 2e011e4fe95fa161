using System;
using System.Data;
using System.Data.SqlClient;

namespace ActualizacionEntreSucursalesOffLine
{
    /// <summary>
    /// Makes the connections, commands and parameters of the data classes. The connection string
    /// comes from the setting CONEXION_BD, an environment variable.
    /// </summary>
    public class EnvioYRecepcion
    {
        public SqlConnection Conexion()
        {
            return new SqlConnection(Environment.GetEnvironmentVariable("CONEXION_BD"));
        }

        public SqlConnection ConexionSQL()
        {
            return Conexion();
        }

        public SqlCommand Comando()
        {
            return new SqlCommand();
        }

        public SqlCommand ComandoSQL(SqlConnection pConexion)
        {
            return pConexion.CreateCommand();
        }

        public SqlParameter Parametro(string pNombre, DbType pTipo, object pValor)
        {
            return new SqlParameter { ParameterName = pNombre, DbType = pTipo, Value = pValor };
        }
    }
}

/*
 * Transferencia carries an Id, a Query string, its Parametros string and a Sucursal, with no logic
 * beyond property access.
 */
using System.Data.Common;

namespace ActualizacionEntreSucursalesOffLine
{
    public class Transferencia
    {
        private long m_Id;
        public long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private string m_Query;
        public string Query
        {
            get { return m_Query; }
            set { m_Query = value; }
        }
        
        private string m_Sucursal;
        public string Sucursal
        {
            get { return m_Sucursal; }
            set { m_Sucursal = value; }
        } 
        
        private string m_Parametros;
        public string Parametros
        {
            get { return m_Parametros; }
            set { m_Parametros = value; }
        } 

        public Transferencia()
        { 

        }

        /// <summary>
        /// Fills Id, Query and Parametros only; Sucursal stays null until it is set through its
        /// property.
        /// </summary>
        public Transferencia(long pId, string pQuery, string pParametro)
        {
            Id = pId;
            Query = pQuery;
            Parametros = pParametro;
        }
    }
}

/*
 * Campos pairs a name with a System.Data DbType and a value held as object; nothing here checks
 * that Valor actually fits Tipo.
 */
using System.Data;
namespace ActualizacionEntreSucursalesOffLine
{
    public class Campos
    {
        private string m_Nombre;

        public string Nombre
        {
            get { return m_Nombre; }
            set { m_Nombre = value; }
        }

        private DbType m_Tipo;

        public DbType Tipo
        {
            get { return m_Tipo; }
            set { m_Tipo = value; }
        }

        private object m_Valor;

        public object Valor
        {
            get { return m_Valor; }
            set { m_Valor = value; }
        }

        public Campos()
        { 

        }

        /// <summary>
        /// Sets all three members through their properties without validation, so null names or
        /// values are stored as given.
        /// </summary>
        public Campos(string pNombre, DbType pTipo, object pValor)
        {
            Nombre = pNombre;
            Tipo = pTipo;
            Valor = pValor;
        }
    }
}

/*
 * Movimientos is a plain container of thirteen read-write properties, each backed by its own
 * private field with no logic or validation in between. Strings start as null, the int and decimal
 * members start at zero and Fecha starts at DateTime.MinValue until a caller assigns them, so zero
 * or MinValue cannot be told apart from a value never set. Nothing ties Valor, Saldo, Int_Aplic
 * and Int_Mora together; any agreement between them is up to the code that fills the object.
 */
using System;

namespace ActualizacionEntreSucursalesOffLine
{
    public class Movimientos
    {

        private string m_Tabla;

        public string Tabla
        {
            get { return m_Tabla; }
            set { m_Tabla = value; }
        }
        private string m_Codigo;

        public string Codigo
        {
            get { return m_Codigo; }
            set { m_Codigo = value; }
        }
        private string m_Sucursal;

        public string Sucursal
        {
            get { return m_Sucursal; }
            set { m_Sucursal = value; }
        }
        private int m_Comprob;

        public int Comprob
        {
            get { return m_Comprob; }
            set { m_Comprob = value; }
        }
        private DateTime m_Fecha;

        public DateTime Fecha
        {
            get { return m_Fecha; }
            set { m_Fecha = value; }
        }
        private int m_Tipo;

        public int Tipo
        {
            get { return m_Tipo; }
            set { m_Tipo = value; }
        }
        private decimal m_Valor;

        public decimal Valor
        {
            get { return m_Valor; }
            set { m_Valor = value; }
        }
        private decimal m_Saldo;

        public decimal Saldo
        {
            get { return m_Saldo; }
            set { m_Saldo = value; }
        }
        private int m_NumCaja;

        public int NumCaja
        {
            get { return m_NumCaja; }
            set { m_NumCaja = value; }
        }
        private string m_Concepto;

        public string Concepto
        {
            get { return m_Concepto; }
            set { m_Concepto = value; }
        }
        private decimal m_Int_Aplic;

        public decimal Int_Aplic
        {
            get { return m_Int_Aplic; }
            set { m_Int_Aplic = value; }
        }
        private decimal m_Int_Mora;

        public decimal Int_Mora
        {
            get { return m_Int_Mora; }
            set { m_Int_Mora = value; }
        }

        /// <summary>
        /// Indice is a plain int like Comprob and NumCaja, with no range check, so negative values
        /// are accepted as given.
        /// </summary>
        private int m_Indice;
        public int Indice
        {
            get { return m_Indice; }
            set { m_Indice = value; }
        }
    }
}

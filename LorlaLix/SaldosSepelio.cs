/*
 * Defines two data holders: SaldoSepelio for an account code, name, balance and last date, and
 * MovimientoSepelio for one movement with its index, date, Comprobant value, charges, credits,
 * balance and concept. Neither class contains logic beyond the FechaUlt text formatting.
 */
using System;

namespace LorlaLix
{
    public class SaldoSepelio
    {
        private String m_FechaUlt;

        private String m_codigoaho;

        public String Codigoaho
        {
            get { return m_codigoaho; }
            set { m_codigoaho = value; }
        }
        private string m_Nombre;

        public string Nombre
        {
            get { return m_Nombre; }
            set { m_Nombre = value; }
        }
        private decimal m_Saldo;

        public decimal Saldo
        {
            get { return m_Saldo; }
            set { m_Saldo = value; }

        }

        
        /// <summary>
        /// The getter builds the text from Fech_ult with month and day padded to two digits, so 7
        /// January 2023 gives 2023-01-07; the year is written without padding.
        /// </summary>
        public string FechaUlt
        {
            get
            {
                return string.Format("{0}-{1}-{2}", Fech_ult.Year, Fech_ult.Month.ToString().PadLeft(2, '0'), Fech_ult.Day.ToString().PadLeft(2, '0'));
            }
            set
            {
                m_FechaUlt = value;
            }
        }



        /// <summary>
        /// Stays DateTime.MinValue until set, in which case FechaUlt returns 1-01-01.
        /// </summary>
        private DateTime m_Fech_ult;

        public DateTime Fech_ult
        {
            get { return m_Fech_ult; }
            set { m_Fech_ult = value; }
        }


    }

    /// <summary>
    /// One movement line; every property stores and returns its value unchanged, and Saldos is not
    /// computed from Cargos and Abonos here.
    /// </summary>
    public class MovimientoSepelio
    {

        private int m_Indice;
        private DateTime m_Fecha;
        private int m_Comprobant;
        private decimal m_Cargos;
        private decimal m_Abonos;
        private decimal m_Saldos;
        private string m_Concepto;

        public int Indice
        {
            get { return m_Indice; }
            set { m_Indice = value; }
        }

        public DateTime Fecha
        {
            get { return m_Fecha; }
            set { m_Fecha = value; }
        }


        public int Comprobant
        {
            get { return m_Comprobant; }
            set { m_Comprobant = value; }
        }

        public decimal Cargos
        {
            get { return m_Cargos; }
            set { m_Cargos = value; }
        }

        public decimal Abonos
        {
            get { return m_Abonos; }
            set { m_Abonos = value; }
        }

        public decimal Saldos
        {
            get { return m_Saldos; }
            set { m_Saldos = value; }
        }

        public string Concepto
        {
            get { return m_Concepto; }
            set { m_Concepto = value; }
        }

    }
}

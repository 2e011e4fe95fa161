/*
 * Transferenciaconf holds two long counters, UltimoEnvio and UltimaRecepcion, a Sucursal string
 * and nine DateTime values, all as plain read-write properties with no validation. The dates come
 * as FechaUltimo members ending in Up and in Baj for each of Salaho, Salapo, Saldep and Salpres,
 * with Maeasoc placed between the two groups. A new instance has both counters at 0 and every date
 * at DateTime.MinValue, so comparisons against a fresh object see those defaults.
 */
using System;

namespace ActualizacionEntreSucursalesOffLine
{
    public class Transferenciaconf
    {
        /// <summary>
        /// UltimoEnvio and UltimaRecepcion are long, the same type as Transferencia.Id, and nothing
        /// here stops either from being set to a lower value than before.
        /// </summary>
        private long m_UltimoEnvio;
        public long UltimoEnvio
        {
            get { return m_UltimoEnvio; }
            set { m_UltimoEnvio = value; }
        }
        private long m_UltimaRecepcion;
        public long UltimaRecepcion
        {
            get { return m_UltimaRecepcion; }
            set { m_UltimaRecepcion = value; }
        }
        private string m_Sucursal;
        public string Sucursal
        {
            get { return m_Sucursal; }
            set { m_Sucursal = value; }
        }
        private DateTime m_FechaUltimoSalahoUp;
        public DateTime FechaUltimoSalahoUp
        {
            get { return m_FechaUltimoSalahoUp; }
            set { m_FechaUltimoSalahoUp = value; }
        }
        private DateTime m_FechaUltimoSalapoUp;
        public DateTime FechaUltimoSalapoUp
        {
            get { return m_FechaUltimoSalapoUp; }
            set { m_FechaUltimoSalapoUp = value; }
        }
        private DateTime m_FechaUltimoSaldepUp;
        public DateTime FechaUltimoSaldepUp
        {
            get { return m_FechaUltimoSaldepUp; }
            set { m_FechaUltimoSaldepUp = value; }
        }
        private DateTime m_FechaUltimoSalpresUp;
        public DateTime FechaUltimoSalpresUp
        {
            get { return m_FechaUltimoSalpresUp; }
            set { m_FechaUltimoSalpresUp = value; }
        }

        /// <summary>
        /// Maeasoc is a DateTime with no Up or Baj counterpart, unlike the other eight dates.
        /// </summary>
        private DateTime m_Maeasoc;
        public DateTime Maeasoc
        {
            get { return m_Maeasoc; }
            set { m_Maeasoc = value; }
        }

        private DateTime m_FechaUltimoSalahoBaj;
        public DateTime FechaUltimoSalahoBaj
        {
            get { return m_FechaUltimoSalahoBaj; }
            set { m_FechaUltimoSalahoBaj = value; }
        }
        private DateTime m_FechaUltimoSalapoBaj;
        public DateTime FechaUltimoSalapoBaj
        {
            get { return m_FechaUltimoSalapoBaj; }
            set { m_FechaUltimoSalapoBaj = value; }
        }
        private DateTime m_FechaUltimoSaldepBaj;
        public DateTime FechaUltimoSaldepBaj
        {
            get { return m_FechaUltimoSaldepBaj; }
            set { m_FechaUltimoSaldepBaj = value; }
        }
        private DateTime m_FechaUltimoSalpresBaj;
        public DateTime FechaUltimoSalpresBaj
        {
            get { return m_FechaUltimoSalpresBaj; }
            set { m_FechaUltimoSalpresBaj = value; }
        }

    }
}

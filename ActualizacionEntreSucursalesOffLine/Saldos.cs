/*
 * Saldos is a plain container of twelve lowercase properties, each reading and writing a private
 * field of the same name with a 1 suffix. The four decimal members monto, saldo, inter_pend and
 * cuota start at 0m, plazo at 0, the three strings at null and the four DateTime members at
 * DateTime.MinValue. No member checks its value, and nothing relates vencimien to apertura or
 * saldo to monto, so consistency rests with the code that fills the object.
 */
using System;

namespace ActualizacionEntreSucursalesOffLine
{
    public class Saldos
    {
        private string sucursal1;
        public string sucursal
        {
            get { return sucursal1; }
            set { sucursal1 = value; }
        }
        private string codigo1;
        public string codigo
        {
            get { return codigo1; }
            set { codigo1 = value; }
        }
        /// <summary>
        /// plazo is an int with no range check; zero or negative values are stored as given.
        /// </summary>
        private int plazo1;
        public int plazo
        {
            get { return plazo1; }
            set { plazo1 = value; }
        }
        private decimal monto1;
        public decimal monto
        {
            get { return monto1; }
            set { monto1 = value; }
        }
        private decimal saldo1;
        public decimal saldo
        {
            get { return saldo1; }
            set { saldo1 = value; }
        }
        private decimal inter_pend1;
        public decimal inter_pend
        {
            get { return inter_pend1; }
            set { inter_pend1 = value; }
        }
        private DateTime apertura1;
        public DateTime apertura
        {
            get { return apertura1; }
            set { apertura1 = value; }
        }
        private DateTime vencimien1;
        public DateTime vencimien
        {
            get { return vencimien1; }
            set { vencimien1 = value; }
        }
        private decimal cuota1;
        public decimal cuota
        {
            get { return cuota1; }
            set { cuota1 = value; }
        }
        private DateTime fech_ult1;
        public DateTime fech_ult
        {
            get { return fech_ult1; }
            set { fech_ult1 = value; }
        }
        private string tabla1;
        public string tabla
        {
            get { return tabla1; }
            set { tabla1 = value; }
        }
        private DateTime ultimact1;
        public DateTime ultimact
        {
            get { return ultimact1; }
            set { ultimact1 = value; }
        }
    }
}

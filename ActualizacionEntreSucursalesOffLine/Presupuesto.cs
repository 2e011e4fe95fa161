/*
 * PresupuestoDet, PresupuestoLinea, Generica and PresupuestoHead are data classes built from
 * properties over private fields. PresupuestoHead repeats idPresupuestoDet, Axo, Total, the twelve
 * Ene to Dic amounts, Descripcion, Formula, idPresupuestoLinea and NombreLinea next to its own
 * members. A single PresupuestoHead can therefore carry values that otherwise sit in separate
 * PresupuestoDet and PresupuestoLinea objects. The only logic is in PresupuestoHead.DescripTipo,
 * which turns the numeric TipoValor into a label.
 */
namespace ActualizacionEntreSucursalesOffLine
{
    /// <summary>
    /// idPresupuestoHead is just an int with the same name as PresupuestoHead.idPresupuestoHead; no
    /// object reference or check exists, and 0 is simply the unassigned default.
    /// </summary>
    public class PresupuestoDet
    {
        private int m_idPresupuestoDet;
		public int idPresupuestoDet
		{
			get { return m_idPresupuestoDet; }
			set { m_idPresupuestoDet = value; }
		}
		
		private int m_idPresupuestoHead;
		public int idPresupuestoHead
		{
			get { return m_idPresupuestoHead; }
			set { m_idPresupuestoHead = value; }
		}
		
		private int m_Axo;
		public int Axo
		{
			get { return m_Axo; }
			set { m_Axo = value; }
		}
		
		/// <summary>
		/// Total is stored on its own and never computed from Ene through Dic, so a caller that
		/// changes a monthly amount must also update Total if the two should agree.
		/// </summary>
		private decimal m_Total;
		public decimal Total
		{
			get { return m_Total; }
			set { m_Total = value; }
		}
		
		/// <summary>
		/// The twelve decimal amounts Ene to Dic follow one after another, each a plain property
		/// that starts at 0m.
		/// </summary>
		private decimal m_Ene;
		public decimal Ene
		{
			get { return m_Ene; }
			set { m_Ene = value; }
		}
		
		private decimal m_Feb;
		public decimal Feb
		{
			get { return m_Feb; }
			set { m_Feb = value; }
		}
		
		private decimal m_Mar;
		public decimal Mar
		{
			get { return m_Mar; }
			set { m_Mar = value; }
		}
		
		private decimal m_Abr;
		public decimal Abr
		{
			get { return m_Abr; }
			set { m_Abr = value; }
		}
		
		private decimal m_May;
		public decimal May
		{
			get { return m_May; }
			set { m_May = value; }
		}
		
		private decimal m_Jun;
		public decimal Jun
		{
			get { return m_Jun; }
			set { m_Jun = value; }
		}
		
		private decimal m_Jul;
		public decimal Jul
		{
			get { return m_Jul; }
			set { m_Jul = value; }
		}
		
		private decimal m_Ago;
		public decimal Ago
		{
			get { return m_Ago; }
			set { m_Ago = value; }
		}
		
		private decimal m_Sep;
		public decimal Sep
		{
			get { return m_Sep; }
			set { m_Sep = value; }
		}
		
		private decimal m_Oct;
		public decimal Oct
		{
			get { return m_Oct; }
			set { m_Oct = value; }
		}
		
		private decimal m_Nov;
		public decimal Nov
		{
			get { return m_Nov; }
			set { m_Nov = value; }
		}
		
		private decimal m_Dic;
		public decimal Dic
		{
			get { return m_Dic; }
			set { m_Dic = value; }
		}


        private string m_Cuenta;

        public string Cuenta
        {
            get { return m_Cuenta; }
            set { m_Cuenta = value; }
        }
        private string m_Descripcion;

        public string Descripcion
        {
            get { return m_Descripcion; }
            set { m_Descripcion = value; }
        }
        /// <summary>
        /// Formula is kept as an opaque string; nothing in this class parses or evaluates it.
        /// </summary>
        private string m_Formula;

        public string Formula
        {
            get { return m_Formula; }
            set { m_Formula = value; }
        }
		
    }
    /// <summary>
    /// PresupuestoLinea holds an int key plus a code and a name as strings; PresupuestoHead has
    /// members with the same three names.
    /// </summary>
    public class PresupuestoLinea
    {
		private int m_idPresupuestoLinea;
		public int idPresupuestoLinea
		{
			get { return m_idPresupuestoLinea; }
			set { m_idPresupuestoLinea = value; }
		}
		
		private string m_CodigoLinea;
		public string CodigoLinea
		{
			get { return m_CodigoLinea; }
			set { m_CodigoLinea = value; }
		}
		
		private string m_NombreLinea;
		public string NombreLinea
		{
			get { return m_NombreLinea; }
			set { m_NombreLinea = value; }
		}
    }
    /// <summary>
    /// Generica stores Id as a string rather than a number, so any text key fits, and pairs it with
    /// a Descripcion; neither is validated.
    /// </summary>
    public class Generica
    {
        private string m_Id;
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        private string m_Descripcion;
        public string Descripcion
        {
            get { return m_Descripcion; }
            set { m_Descripcion = value; }
        }
    }
    /// <summary>
    /// Where PresupuestoDet has a single Cuenta, this class has two strings, PresupuestoHeadCuenta
    /// and PresupuestoDetCuenta, and no member named Cuenta.
    /// </summary>
    public class PresupuestoHead
    {
        private string m_DescripTipo;
		private int m_idPresupuestoHead;
		public int idPresupuestoHead
		{
			get { return m_idPresupuestoHead; }
			set { m_idPresupuestoHead = value; }
		}
		
		private string m_Sucursal;
		public string Sucursal
		{
			get { return m_Sucursal; }
			set { m_Sucursal = value; }
		}
		
		private string m_CodigoLinea;
		public string CodigoLinea
		{
			get { return m_CodigoLinea; }
			set { m_CodigoLinea = value; }
		}
		
		private string m_PresupuestoHeadCuenta;
		public string PresupuestoHeadCuenta
		{
			get { return m_PresupuestoHeadCuenta; }
			set { m_PresupuestoHeadCuenta = value; }
		}
		
		/// <summary>
		/// TipoValor is the only input to DescripTipo; its default of 0 reads back as "Balance".
		/// </summary>
		private int m_TipoValor;
		public int TipoValor
		{
			get { return m_TipoValor; }
			set { m_TipoValor = value; }
		}
		/// <summary>
		/// The label is recomputed from TipoValor on every read, for example 1 gives "Gastos", 2
		/// gives "Ingresos" and 0, 3 or -1 give "Balance"; the getter never reads m_DescripTipo, so
		/// the label changes only when TipoValor changes.
		/// </summary>
		public string DescripTipo
		{
		     get 
		     { 
                    if (TipoValor == 1)
                    {
                        return "Gastos";
                    }
                    else if (TipoValor == 2)
                    {
                        return "Ingresos";
                    }
                    else
                    {
                        // Reached for any TipoValor other than 1 or 2, including the unset default
                        // of 0.
                        return "Balance";
                    }
            }
            set
            {
                m_DescripTipo = value;
            }
        }
        private string m_Comentario;
        public string Comentario
        {
            get { return m_Comentario; }
            set { m_Comentario = value; }
        }

		private string m_PresupuestoHeadDescripcion;
		public string PresupuestoHeadDescripcion
		{
			get { return m_PresupuestoHeadDescripcion; }
			set { m_PresupuestoHeadDescripcion = value; }
		}
		
		/// <summary>
		/// From idPresupuestoDet through Formula the members mirror PresupuestoDet, with Cuenta
		/// appearing as PresupuestoDetCuenta; they are filled by the caller, not read from any
		/// PresupuestoDet.
		/// </summary>
		private int m_idPresupuestoDet;
		public int idPresupuestoDet
		{
			get { return m_idPresupuestoDet; }
			set { m_idPresupuestoDet = value; }
		}
		
		private int m_Axo;
		public int Axo
		{
			get { return m_Axo; }
			set { m_Axo = value; }
		}
		
		/// <summary>
		/// As in PresupuestoDet, this Total is not derived from the monthly amounts below it.
		/// </summary>
		private decimal m_Total;
		public decimal Total
		{
			get { return m_Total; }
			set { m_Total = value; }
		}
		
		private decimal m_Ene;
		public decimal Ene
		{
			get { return m_Ene; }
			set { m_Ene = value; }
		}
		
		private decimal m_Feb;
		public decimal Feb
		{
			get { return m_Feb; }
			set { m_Feb = value; }
		}
		
		private decimal m_Mar;
		public decimal Mar
		{
			get { return m_Mar; }
			set { m_Mar = value; }
		}
		
		private decimal m_Abr;
		public decimal Abr
		{
			get { return m_Abr; }
			set { m_Abr = value; }
		}
		
		private decimal m_May;
		public decimal May
		{
			get { return m_May; }
			set { m_May = value; }
		}
		
		private decimal m_Jun;
		public decimal Jun
		{
			get { return m_Jun; }
			set { m_Jun = value; }
		}
		
		private decimal m_Jul;
		public decimal Jul
		{
			get { return m_Jul; }
			set { m_Jul = value; }
		}
		
		private decimal m_Ago;
		public decimal Ago
		{
			get { return m_Ago; }
			set { m_Ago = value; }
		}
		
		private decimal m_Sep;
		public decimal Sep
		{
			get { return m_Sep; }
			set { m_Sep = value; }
		}
		
		private decimal m_Oct;
		public decimal Oct
		{
			get { return m_Oct; }
			set { m_Oct = value; }
		}
		
		private decimal m_Nov;
		public decimal Nov
		{
			get { return m_Nov; }
			set { m_Nov = value; }
		}
		
		private decimal m_Dic;
		public decimal Dic
		{
			get { return m_Dic; }
			set { m_Dic = value; }
		}
		
		private string m_PresupuestoDetCuenta;
		public string PresupuestoDetCuenta
		{
			get { return m_PresupuestoDetCuenta; }
			set { m_PresupuestoDetCuenta = value; }
		}
		
		private string m_Descripcion;
		public string Descripcion
		{
			get { return m_Descripcion; }
			set { m_Descripcion = value; }
		}
		
		private string m_Formula;
		public string Formula
		{
			get { return m_Formula; }
			set { m_Formula = value; }
		}
		
		/// <summary>
		/// idPresupuestoLinea and NombreLinea mirror PresupuestoLinea; its CodigoLinea counterpart
		/// appears earlier in this class.
		/// </summary>
		private int m_idPresupuestoLinea;
		public int idPresupuestoLinea
		{
			get { return m_idPresupuestoLinea; }
			set { m_idPresupuestoLinea = value; }
		}
		
		private string m_NombreLinea;
		public string NombreLinea
		{
			get { return m_NombreLinea; }
			set { m_NombreLinea = value; }
		}
		
		/// <summary>
		/// nombre is a separate lowercase member, distinct from NombreLinea and
		/// PresupuestoHeadDescripcion; each of the three holds whatever string the caller assigns.
		/// </summary>
		private string m_nombre;
		public string nombre
		{
			get { return m_nombre; }
			set { m_nombre = value; }
		}
    }

}

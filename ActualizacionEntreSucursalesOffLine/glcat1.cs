/*
 * glcat1 exposes three string properties named in capitals, CUENTA, DESCRIP and TIPO, over
 * mixed-case private fields; TIPO is a string rather than a number, and none is validated.
 */
namespace ActualizacionEntreSucursalesOffLine
{
    public class glcat1
    {
        private string m_Cuenta;

        public string CUENTA
        {
            get { return m_Cuenta; }
            set { m_Cuenta = value; }
        }
        private string m_Descrip;

        public string DESCRIP
        {
            get { return m_Descrip; }
            set { m_Descrip = value; }
        }
        private string m_Tipo;

        public string TIPO
        {
            get { return m_Tipo; }
            set { m_Tipo = value; }
        }
    }
}

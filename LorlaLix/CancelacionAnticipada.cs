/*
 * Holds one record's values in public get/set properties, each backed by a private field, with no
 * computation, validation or links between them.
 */
using System;

namespace LorlaLix
{
    public class CancelacionAnticipada
    {

        int id = 0;             public int Id { get => id; set => id = value; }

        string codigopre;  public string Codigopre { get => codigopre; set => codigopre = value; }

        string nombre;  public string Nombre { get => nombre; set => nombre = value; }


        /// <summary>
        /// Unset DateTime fields keep default(DateTime), which is DateTime.MinValue, so an unset
        /// date looks the same as that value.
        /// </summary>
        DateTime fech_ult = default(DateTime);  public DateTime Fech_Ult { get => fech_ult; set => fech_ult = value; }


        decimal monto=0;  public decimal Monto { get => monto; set => monto = value; }

        decimal cuota=0;  public decimal Cuota { get => cuota; set => cuota = value; }

        DateTime apertura = default(DateTime);  public DateTime Apertura { get => apertura; set => apertura = value; }
        DateTime vencimiento = default(DateTime);  public DateTime Vencimiento { get => vencimiento; set => vencimiento = value; }

        /// <summary>
        /// DiasTotal, DiasCancela and PorcentajeTranscurrido are stored as given; none is computed
        /// from Apertura, Vencimiento or FechaCalculo, so whoever sets them must keep them
        /// consistent.
        /// </summary>
        int diastotal = 0; public int DiasTotal { get => diastotal; set => diastotal = value; }

        int diascancela = 0; public int DiasCancela { get => diascancela; set => diascancela = value; }

        decimal porcentajeTranscurrido = 0; public decimal PorcentajeTranscurrido { get => porcentajeTranscurrido; set => porcentajeTranscurrido = value; }

        DateTime fechacalculo = default(DateTime); public DateTime FechaCalculo { get => fechacalculo; set => fechacalculo = value; }

        /// <summary>
        /// Like the other string fields, sucursal stays null until it is assigned.
        /// </summary>
        string sucursal; public string Sucursal { get => sucursal; set => sucursal = value; }

    }
}

/*
 * A console run that parses two dates with the invariant culture and a line code from the command
 * line, then builds the three library classes one after another and prints each result. Nothing
 * here catches an exception, so a failing call ends the run and the later reports are skipped.
 */
using System;
using System.Data;
using System.Globalization;
using LorlaLix;

// Calls each job of the library once and prints what it returns, a line per row.
// Arguments: desde hasta linea, for instance 2024-01-01 2024-12-31 3
DateTime desde = DateTime.Parse(args[0], CultureInfo.InvariantCulture);
DateTime hasta = DateTime.Parse(args[1], CultureInfo.InvariantCulture);
// The line is passed as text; it filters three of the reports and also prefixes the account, so 3
// gives 3-00001.
string linea = args[2];

dlAlertaCorreoOficial correo = new dlAlertaCorreoOficial();
Console.WriteLine("ObtenerListaNegra:");
foreach (AlertaCorreoOficial item in correo.ObtenerListaNegra())
    Console.WriteLine($"  {item.IdCorreoOficial} {item.CorreoOficial}");

// The tests show this mails every address of the list and throws InvalidOperationException when
// the list is empty.
correo.EnviarCorreoOficial(hasta, "Deposito en efectivo fuera de perfil", "Asociado de ejemplo", 15000m, "00001", linea + "-00001");
Console.WriteLine("EnviarCorreoOficial: llamado");

ConsultaRetirosAhorros retiros = new ConsultaRetirosAhorros();
Console.WriteLine("ObtenerPromedioAnios (linea 3):");
foreach (PromedioAnios item in retiros.ObtenerPromedioAnios(desde, hasta))
    Console.WriteLine($"  {item.LineaAho} {item.axo} {item.PromedioRet}");
Console.WriteLine("ObtenerPromedioMes (linea 3):");
foreach (PromedioAnios item in retiros.ObtenerPromedioMes(desde, hasta))
    Console.WriteLine($"  {item.LineaAho} {item.axo}-{item.mes:00} {item.PromedioRet}");
Console.WriteLine("ObtenerComparativoDosMeses:");
foreach (ConsultaRetirosComparacionDosMeses item in retiros.ObtenerComparativoDosMeses(desde, hasta, linea))
    Console.WriteLine($"  {item.Linea} inicial {item.TotalRetiInicial} {item.CantidInic} {item.PromedioInicial} final {item.TotalRetiFinal} {item.CantidadFinal} {item.PromedioFinal}");
Console.WriteLine("ObtenerPromedioporDia:");
foreach (PromedioAnios item in retiros.ObtenerPromedioporDia(desde, hasta, linea))
    Console.WriteLine($"  {item.LineaAho} {item.axo}-{item.mes:00}-{item.dia:00} {item.PromedioRet}");

UifReportes uif = new UifReportes();
Console.WriteLine("ObtenerConsultaCobro:");
foreach (DataRow fila in uif.ObtenerConsultaCobro(linea, desde, hasta).Rows)
    Console.WriteLine("  " + string.Join(" ", fila.ItemArray));
Console.WriteLine("ObtenerCancelacionAnticipada:");
foreach (CancelacionAnticipada item in uif.ObtenerCancelacionAnticipada(desde, hasta))
    Console.WriteLine($"  {item.Id} {item.Codigopre} {item.Nombre} {item.Fech_Ult:yyyy-MM-dd} {item.Monto} {item.Cuota} {item.Apertura:yyyy-MM-dd} {item.Vencimiento:yyyy-MM-dd} {item.DiasTotal} {item.DiasCancela} {item.PorcentajeTranscurrido}% {item.FechaCalculo:yyyy-MM-dd} {item.Sucursal}");

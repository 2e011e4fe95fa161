-- The tables and procedures that the data classes of LorlaLix call, written for PostgreSQL as the
-- SQL Server stand-in (stubs/SqlServer) runs them: `exec [name] args` becomes
-- `select * from name(args)`. Only the columns that a procedure reads. Loading it again changes nothing.

create table if not exists CorreoOficial (IdCorreoOficial int, CorreoOficial varchar(100) not null);
-- Associates, savings accounts (each in one line) and their movements: tipo 1 deposit, 2 withdrawal.
create table if not exists maeasoc (codigo varchar(10), nombre varchar(60));
create table if not exists salaho (codigo varchar(10), linea varchar(3));
create table if not exists movaho (codigo varchar(10), comprob int, fecha date, tipo int, valor numeric(14, 2));
-- Loans and their movements: tipo 1 disbursement, 2 payment.
create table if not exists salpres (codigo varchar(10), codasoc varchar(10), linea varchar(3), sucursal varchar(3),
  monto numeric(14, 2), cuota numeric(14, 2), saldo numeric(14, 2), apertura date, vencimien date, fech_ult date);
create table if not exists movpres (codigo varchar(10), comprob int, fecha date, tipo int, valor numeric(14, 2),
  int_aplic numeric(14, 2), int_mora numeric(14, 2));

-- Withdrawals of the savings accounts of pLinea. Modes 1, 2 and 4: their average per year, month or
-- day from pDesde to pHasta. Mode 3: total, count and average of the calendar month of pDesde beside
-- those of the calendar month of pHasta.
create or replace function sp_AhorrosRetiroPromedio(pDesde date, pHasta date, pModo int, pLinea varchar)
returns refcursor language plpgsql as $$
declare
  resultado refcursor;
begin
  if pModo = 3 then
    open resultado for
      with retiros as (
        select date_trunc('month', m.fecha) as mes, m.valor
        from movaho m join salaho s on s.codigo = m.codigo
        where s.linea = pLinea and m.tipo = 2)
      select pLinea as Linea,
        coalesce(sum(r.valor) filter (where r.mes = date_trunc('month', pDesde)), 0) as TotalRetiInicial,
        (count(*) filter (where r.mes = date_trunc('month', pDesde)))::int as CantidInic,
        coalesce(round(avg(r.valor) filter (where r.mes = date_trunc('month', pDesde)), 2), 0) as PromedioInicial,
        coalesce(sum(r.valor) filter (where r.mes = date_trunc('month', pHasta)), 0) as TotalRetiFinal,
        (count(*) filter (where r.mes = date_trunc('month', pHasta)))::int as CantidadFinal,
        coalesce(round(avg(r.valor) filter (where r.mes = date_trunc('month', pHasta)), 2), 0) as PromedioFinal
      from retiros r;
  elsif pModo = 1 then
    open resultado for
      select s.linea as LineaAho, extract(year from m.fecha)::int as axo, round(avg(m.valor), 2) as PromedioRet
      from movaho m join salaho s on s.codigo = m.codigo
      where s.linea = pLinea and m.tipo = 2 and m.fecha between pDesde and pHasta
      group by 1, 2 order by 2;
  elsif pModo = 2 then
    open resultado for
      select s.linea as LineaAho, extract(year from m.fecha)::int as axo, extract(month from m.fecha)::int as mes,
        round(avg(m.valor), 2) as PromedioRet
      from movaho m join salaho s on s.codigo = m.codigo
      where s.linea = pLinea and m.tipo = 2 and m.fecha between pDesde and pHasta
      group by 1, 2, 3 order by 2, 3;
  else
    open resultado for
      select s.linea as LineaAho, extract(year from m.fecha)::int as axo, extract(month from m.fecha)::int as mes,
        extract(day from m.fecha)::int as dia, round(avg(m.valor), 2) as PromedioRet
      from movaho m join salaho s on s.codigo = m.codigo
      where s.linea = pLinea and m.tipo = 2 and m.fecha between pDesde and pHasta
      group by 1, 2, 3, 4 order by 2, 3, 4;
  end if;
  return resultado;
end $$;

-- The payments collected on the loans of pLinea from pDesde to pHasta.
create or replace function sp_CobrosListaCobroDiarioReal(pLinea varchar, pDesde date, pHasta date)
returns table (Fecha date, Codigo varchar, Nombre varchar, Comprob int, Capital numeric, Interes numeric,
  Mora numeric, Total numeric) language plpgsql as $$
begin
  return query
    select m.fecha, m.codigo, a.nombre, m.comprob, m.valor, m.int_aplic, m.int_mora, m.valor + m.int_aplic + m.int_mora
    from movpres m join salpres p on p.codigo = m.codigo left join maeasoc a on a.codigo = p.codasoc
    where p.linea = pLinea and m.tipo = 2 and m.fecha between pDesde and pHasta
    order by m.fecha, m.comprob;
end $$;

-- UIF rule 3: the loans paid off (saldo 0) from pDesde to pHasta before their due date.
create or replace function sp_UifRegla3(pDesde date, pHasta date)
returns table (Id int, Codigopre varchar, Nombre varchar, Fech_Ult date, Monto numeric, Cuota numeric,
  Apertura date, Vencimiento date, DiasTotal int, DiasCancela int, PorcentajeTranscurrido numeric,
  FechaCalculo date, Sucursal varchar) language plpgsql as $$
begin
  return query
    select (row_number() over (order by p.fech_ult, p.codigo))::int, p.codigo, a.nombre, p.fech_ult, p.monto, p.cuota,
      p.apertura, p.vencimien, p.vencimien - p.apertura, p.fech_ult - p.apertura,
      round((p.fech_ult - p.apertura) * 100.0 / (p.vencimien - p.apertura), 2), current_date, p.sucursal
    from salpres p left join maeasoc a on a.codigo = p.codasoc
    where p.saldo = 0 and p.fech_ult between pDesde and pHasta and p.fech_ult < p.vencimien
    order by p.fech_ult, p.codigo;
end $$;

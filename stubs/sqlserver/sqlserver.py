#!/usr/bin/env python3
"""SQL Server stand-in for this project's tests and tries: SQL Server cannot be had on these machines.

It listens on 127.0.0.1, speaks enough of SQL Server's TDS protocol (7.4, no encryption) for the
System.Data.SqlClient of Mono, and runs each statement on SQLite in the database file that it is
given. SQLite does the SQL work; only the protocol and a three-part name such as
escolar.dbo.Impresion_ActasDeCalificacionesFinales (which becomes the plain table name) are
translated. Any login is accepted.

    python3 stubs/sqlserver/sqlserver.py --port PORT --db FILE --init src/escolar.sql [--init DATA.sql]
"""
import argparse
import datetime
import decimal
import re
import socket
import sqlite3
import struct
import threading


class Int(int):
    """A value of a column declared INT."""


class SmallInt(int):
    """A value of a column declared SMALLINT."""


EPOCA = datetime.datetime(1900, 1, 1)
COLACION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS
SELECT, OTRO = 0xC1, 0xC3
DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x02, 0x10, 0x20

sqlite3.register_converter("INT", Int)
sqlite3.register_converter("SMALLINT", SmallInt)
sqlite3.register_converter("DECIMAL", lambda b: decimal.Decimal(b.decode()))
# No converter for NVARCHAR: TEXT comes back as str, and a converter would turn '' into None.
sqlite3.register_converter("DATETIME", lambda b: datetime.datetime.fromisoformat(b.decode()))
sqlite3.register_adapter(decimal.Decimal, lambda d: int(d) if d == d.to_integral_value() else float(d))
sqlite3.register_adapter(datetime.datetime, lambda d: d.isoformat(" "))


def traduce(sql):
    """T-SQL that SQLite lacks: escolar.dbo.Tabla and dbo.Tabla become Tabla."""
    return re.sub(r"\b(\w+\.)?dbo\.", "", sql)


def b_varchar(texto):
    return bytes([len(texto)]) + texto.encode("utf-16-le")


def token(tipo, cuerpo):
    return bytes([tipo]) + struct.pack("<H", len(cuerpo)) + cuerpo


def done(estado, comando=0, cuenta=0, tipo=0xFD):
    return bytes([tipo]) + struct.pack("<HHQ", estado, comando, max(cuenta, 0))


def error(mensaje):
    texto = mensaje.encode("utf-16-le")
    return token(0xAA, struct.pack("<iBBH", 50000, 1, 16, len(mensaje)) + texto
                 + b_varchar("sqlserver") + b_varchar("") + struct.pack("<i", 1))


def prelogin():
    # VERSION, ENCRYPTION = not supported (the client's TLS fails under Mono), INSTOPT, MARS
    opciones = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b"\x02"), (2, b"\x00"), (4, b"\x00")]
    cabecera, cuerpo = b"", b""
    for opcion, valor in opciones:
        cabecera += struct.pack(">BHH", opcion, 5 * len(opciones) + 1 + len(cuerpo), len(valor))
        cuerpo += valor
    return cabecera + b"\xff" + cuerpo


LOGIN = (token(0xE3, b"\x07\x05" + COLACION + b"\x00")  # the client needs the collation
         + token(0xAD, b"\x01\x74\x00\x00\x04" + b_varchar("Microsoft SQL Server") + bytes([15, 0, 7, 0xD0]))
         + done(0))


def codificador(valores):
    """TYPE_INFO of a result column and the function that writes one value, from its values."""
    v = next((x for x in valores if x is not None), None)
    if isinstance(v, int):
        n = 2 if isinstance(v, SmallInt) else 4 if isinstance(v, Int) else 8
        return bytes([0x26, n]), lambda x: bytes([n]) + int(x).to_bytes(n, "little", signed=True)
    if isinstance(v, float):
        return b"\x6d\x08", lambda x: b"\x08" + struct.pack("<d", x)
    if isinstance(v, decimal.Decimal):
        escala = max([0] + [-x.as_tuple().exponent for x in valores if x is not None])
        return bytes([0x6C, 17, 38, escala]), lambda x: (
            bytes([17, x >= 0]) + int(abs(x).scaleb(escala)).to_bytes(16, "little"))
    if isinstance(v, datetime.datetime):
        def fecha(x):
            d = x - EPOCA
            return b"\x08" + struct.pack("<iI", d.days, round((d.seconds + d.microseconds / 1e6) * 300))
        return b"\x6f\x08", fecha

    def texto(x):
        t = str(x).encode("utf-16-le")
        return struct.pack("<H", len(t)) + t
    return b"\xe7\x40\x1f" + COLACION, texto


def ejecuta(con, sql, parametros, tipo_done):
    """Runs one statement; gives its result set (if any) and its DONE token."""
    cursor = con.execute(traduce(sql), parametros)
    if cursor.description is None:
        return done(DONE_COUNT, OTRO, cursor.rowcount, tipo_done)
    filas = cursor.fetchall()
    columnas = [codificador([f[i] for f in filas]) for i in range(len(cursor.description))]
    salida = b"\x81" + struct.pack("<H", len(columnas))
    for (info, _), d in zip(columnas, cursor.description):
        salida += struct.pack("<IH", 0, 1) + info + b_varchar(d[0])
    for fila in filas:
        salida += b"\xd1"
        for (info, escribe), valor in zip(columnas, fila):
            salida += (b"\xff\xff" if info[0] == 0xE7 else b"\x00") if valor is None else escribe(valor)
    return salida + done(DONE_COUNT, SELECT, len(filas), tipo_done)


def lee_valor(d, p, tipo):
    """Reads one RPC parameter (TYPE_INFO and value) at p; gives the value and the next position."""
    if tipo in (0x26, 0x68, 0x6D, 0x6F):  # INTN, BITN, FLTN, DATETIMN
        n = d[p + 1]
        p += 2
        if n == 0:
            return None, p
        crudo = d[p:p + n]
        if tipo == 0x6D:
            return struct.unpack("<d" if n == 8 else "<f", crudo)[0], p + n
        if tipo == 0x6F:
            dias, tiempo = struct.unpack("<iI" if n == 8 else "<HH", crudo)
            paso = datetime.timedelta(seconds=tiempo / 300 if n == 8 else tiempo * 60)
            return EPOCA + datetime.timedelta(days=dias) + paso, p + n
        return int.from_bytes(crudo, "little", signed=True), p + n
    if tipo in (0x6A, 0x6C):  # DECIMALN, NUMERICN
        escala, n = d[p + 2], d[p + 3]
        p += 4
        if n == 0:
            return None, p
        numero = decimal.Decimal(int.from_bytes(d[p + 1:p + n], "little")).scaleb(-escala)
        return numero if d[p] else -numero, p + n
    if tipo in (0xE7, 0xEF, 0xA7, 0xAF):  # NVARCHAR, NCHAR, VARCHAR, CHAR
        codigo = "utf-16-le" if tipo in (0xE7, 0xEF) else "latin-1"
        maximo = struct.unpack_from("<H", d, p)[0]
        p += 7
        if maximo != 0xFFFF:
            n = struct.unpack_from("<H", d, p)[0]
            return (None, p + 2) if n == 0xFFFF else (d[p + 2:p + 2 + n].decode(codigo), p + 2 + n)
        total = struct.unpack_from("<Q", d, p)[0]  # PLP: chunks until one of length 0
        p += 8
        if total == 0xFFFFFFFFFFFFFFFF:
            return None, p
        crudo = b""
        while True:
            n = struct.unpack_from("<I", d, p)[0]
            p += 4
            if n == 0:
                return crudo.decode(codigo), p
            crudo += d[p:p + n]
            p += n
    raise ValueError("tipo de parámetro no soportado: 0x%02X" % tipo)


def rpc(con, d):
    """sp_executesql (procedure id 10): the statement, the declarations, then the parameters."""
    p = struct.unpack_from("<I", d)[0]  # ALL_HEADERS
    n = struct.unpack_from("<H", d, p)[0]
    procedimiento = struct.unpack_from("<H", d, p + 2)[0] if n == 0xFFFF else None
    p += (4 if n == 0xFFFF else 2 + 2 * n) + 2
    valores = []
    while p < len(d):
        n = d[p]
        nombre = d[p + 1:p + 1 + 2 * n].decode("utf-16-le")
        p += 1 + 2 * n + 1
        valor, p = lee_valor(d, p + 1, d[p])
        valores.append((nombre, valor))
    if procedimiento != 10:
        raise ValueError("sólo se atiende sp_executesql")
    parametros = {nombre.lstrip("@"): valor for nombre, valor in valores[2:]}
    return (ejecuta(con, valores[0][1], parametros, 0xFF) + b"\x79" + struct.pack("<i", 0)
            + done(0, tipo=0xFE))


def lee_mensaje(s):
    tipo, datos = None, b""
    while True:
        cabecera = recibe(s, 8)
        tipo, estado, largo = cabecera[0], cabecera[1], struct.unpack(">H", cabecera[2:4])[0]
        datos += recibe(s, largo - 8)
        if estado & 0x01:  # end of message (0x09: with reset of a pooled connection)
            return tipo, datos


def recibe(s, n):
    datos = b""
    while len(datos) < n:
        parte = s.recv(n - len(datos))
        if not parte:
            raise ConnectionError("cliente desconectado")
        datos += parte
    return datos


def envia(s, datos, tamano=4096):
    partes = [datos[i:i + tamano - 8] for i in range(0, len(datos), tamano - 8)] or [b""]
    for i, parte in enumerate(partes):
        ultimo = i == len(partes) - 1
        s.sendall(struct.pack(">BBHHBB", 0x04, ultimo, len(parte) + 8, 0, (i + 1) % 256, 0) + parte)


def atiende(s, base):
    con = sqlite3.connect(base, detect_types=sqlite3.PARSE_DECLTYPES, isolation_level=None, timeout=30)
    try:
        while True:
            tipo, datos = lee_mensaje(s)
            try:
                if tipo == 0x12:
                    respuesta = prelogin()
                elif tipo == 0x10:
                    respuesta = LOGIN
                elif tipo == 0x01:  # SQL batch: ALL_HEADERS, then the text
                    texto = datos[struct.unpack_from("<I", datos)[0]:].decode("utf-16-le")
                    respuesta = ejecuta(con, texto, {}, 0xFD)
                elif tipo == 0x03:
                    respuesta = rpc(con, datos)
                else:  # attention, transaction manager
                    respuesta = done(DONE_ATTN if tipo == 0x06 else 0)
            except (sqlite3.Error, ValueError) as e:
                respuesta = error(str(e)) + done(DONE_ERROR)
            envia(s, respuesta)
    except (ConnectionError, OSError):
        pass
    finally:
        con.close()
        s.close()


def main():
    argumentos = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    argumentos.add_argument("--port", type=int, required=True)
    argumentos.add_argument("--db", required=True)
    argumentos.add_argument("--init", action="append", default=[], help="SQL script run at start (repeatable)")
    a = argumentos.parse_args()
    con = sqlite3.connect(a.db)
    for ruta in a.init:
        with open(ruta, encoding="utf-8-sig") as f:
            con.executescript(traduce(f.read()))
    con.close()
    servidor = socket.create_server(("127.0.0.1", a.port))
    print("escuchando en 127.0.0.1,%d" % a.port, flush=True)
    while True:
        s, _ = servidor.accept()
        threading.Thread(target=atiende, args=(s, a.db), daemon=True).start()


if __name__ == "__main__":
    main()

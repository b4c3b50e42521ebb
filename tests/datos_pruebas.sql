-- Datos de prueba: ciclo 2013-2014, periodo S1, mes 10.
INSERT INTO Alumnos VALUES ('A001', 'AGUILAR PÉREZ ANA'), ('A002', 'BARRIOS LUNA BETO'), ('A003', 'CASTRO DÍAZ CARLA'),
    ('A004', 'DUARTE RUIZ DANIEL'), ('A005', 'ESTRADA SOTO ELENA');
INSERT INTO Materias VALUES (1234, 'METODOS Y TECNICAS DE TRAB.UNIV.', 'CSA6111'), (3456, 'BASES DE DATOS', 'SIS2020'),
    (4567, 'CALCULO', 'ING3030');
INSERT INTO Profesores VALUES (5678, 'GÓMEZ LARA JUAN', 'DR.'), (6789, 'HERNÁNDEZ MORA LUISA', '');
-- Regularización (4): 1234-01 con tres calificaciones y un alumno sin calificación; 4567-02; 1234-03 sin calificaciones.
INSERT INTO ExamenesAlumnos VALUES
    (4, '2013-2014', 'S1', 10, 1234, '01', 5678, 'A002', '10', '2013-10-15', 'R2'),
    (4, '2013-2014', 'S1', 10, 1234, '01', 5678, 'A001', '8.5', '2013-10-15', 'R1'),
    (4, '2013-2014', 'S1', 10, 1234, '01', 5678, 'A003', 'NP', '2013-10-15', 'R3'),
    (4, '2013-2014', 'S1', 10, 1234, '01', 5678, 'A004', NULL, NULL, NULL),
    (4, '2013-2014', 'S1', 10, 4567, '02', 6789, 'A005', '5', '2013-10-16', 'R5'),
    (4, '2013-2014', 'S1', 10, 1234, '03', 5678, 'A004', NULL, NULL, NULL),
    (3, '2013-2014', 'S1', 10, 3456, '01', 5678, 'A001', '9', '2013-10-17', 'R6');
INSERT INTO Horarios VALUES
    (5678, 3456, '01', '2013-2014', 'S1', '135', 7, 8, 'A1'),
    (5678, 3456, '01', '2013-2014', 'S1', '135', 8, 9, 'A1'),
    (5678, 3456, '02', '2013-2014', 'S1', '2', 10, 12, 'B2');
INSERT INTO Autoridades VALUES
    (4, 'DIRECTOR', 'RUIZ SOLA PEDRO', 'M', 7, '2000-01-01', '2009-12-31'),
    (3, 'JEFE DE DEPARTAMENTO', 'MARTÍNEZ RÍOS SOFÍA, ', 'F', 7, '2010-01-01', NULL),
    (9, 'SECRETARIO ESCOLAR', 'PÉREZ GIL MARIO', 'M', 9, '2010-01-01', NULL);

-- Esquema de la base de datos escolar: sólo las tablas y columnas que leen y escriben las consultas
-- de este programa (escolarDataSet y FormAutorizacionDeExamenes_SIAA).

CREATE TABLE Alumnos (
    clave_unica NVARCHAR(10) NOT NULL PRIMARY KEY,
    nombre NVARCHAR(150) NOT NULL
);

CREATE TABLE Materias (
    clave_materia INT NOT NULL PRIMARY KEY,
    nombre NVARCHAR(150) NOT NULL,
    clave_habitat NVARCHAR(20) NOT NULL
);

CREATE TABLE Profesores (
    rpe INT NOT NULL PRIMARY KEY,
    nombre NVARCHAR(150) NOT NULL,
    abreviatura NVARCHAR(20) NOT NULL
);

-- Alumnos inscritos a un examen (tipo, ciclo, periodo y mes) de una materia, grupo y profesor.
CREATE TABLE ExamenesAlumnos (
    clave_tipo_examen SMALLINT NOT NULL,
    clave_ciclo_escolar NVARCHAR(9) NOT NULL,
    periodo NVARCHAR(2) NOT NULL,
    mes SMALLINT NOT NULL,
    clave_materia INT NOT NULL,
    clave_grupo NVARCHAR(5) NOT NULL,
    rpe_profesor INT NOT NULL,
    clave_unica NVARCHAR(10) NOT NULL,
    calificacion NVARCHAR(4) NULL,
    fecha_acta DATETIME NULL,
    no_recibo NVARCHAR(20) NULL,
    PRIMARY KEY (clave_tipo_examen, clave_ciclo_escolar, periodo, mes, clave_materia, clave_grupo, clave_unica)
);

-- dias: dígitos del 1 (lunes) al 6 (sábado).
CREATE TABLE Horarios (
    rpe_profesor INT NOT NULL,
    clave_materia INT NOT NULL,
    clave_grupo NVARCHAR(5) NOT NULL,
    clave_ciclo_escolar NVARCHAR(9) NOT NULL,
    periodo NVARCHAR(2) NOT NULL,
    dias NVARCHAR(6) NOT NULL,
    hora_inicio DECIMAL(4,2) NOT NULL,
    hora_final DECIMAL(4,2) NOT NULL,
    clave_salon NVARCHAR(10) NOT NULL
);

-- rol: 7 para las dependencias en general, 9 para la 009. fecha_fin NULL: sigue en el cargo.
CREATE TABLE Autoridades (
    id_autoridad_cargo INT NOT NULL,
    nombre_autoridad_cargo NVARCHAR(100) NOT NULL,
    nombre NVARCHAR(150) NOT NULL,
    sexo NVARCHAR(1) NOT NULL,
    rol INT NOT NULL,
    fecha_inicio DATETIME NOT NULL,
    fecha_fin DATETIME NULL
);

-- Tabla de impresión del acta final: un registro por alumno con calificación.
CREATE TABLE Impresion_ActasDeCalificacionesFinales (
    id INT NOT NULL PRIMARY KEY,
    clave_materia NVARCHAR(10) NULL,
    clave_grupo NVARCHAR(5) NULL,
    clave_habitat NVARCHAR(20) NULL,
    rpe_profesor NVARCHAR(10) NULL,
    nombre_profesor NVARCHAR(200) NULL,
    nombre_materia NVARCHAR(150) NULL,
    desc_corta_ciclo NVARCHAR(20) NULL,
    desc_larga_ciclo NVARCHAR(50) NULL,
    id_tmp NVARCHAR(10) NULL,
    clave_unica NVARCHAR(10) NULL,
    nombre_alumno NVARCHAR(150) NULL,
    calificacion NVARCHAR(4) NULL,
    calificacion_en_letras NVARCHAR(30) NULL,
    desc_tipo_examen NVARCHAR(100) NULL,
    estatus_materia NVARCHAR(20) NULL,
    fecha_acta NVARCHAR(100) NULL,
    tipo_exa_acta_final NVARCHAR(100) NULL,
    fecha_horario NVARCHAR(500) NULL,
    descripcion_ciclo_acta_final NVARCHAR(200) NULL,
    nombre_secretario NVARCHAR(150) NULL,
    el_secretario NVARCHAR(100) NULL,
    parcial1 NVARCHAR(4) NULL,
    parcial2 NVARCHAR(4) NULL,
    parcial3 NVARCHAR(4) NULL,
    parcial4 NVARCHAR(4) NULL,
    parcial5 NVARCHAR(4) NULL,
    parcial6 NVARCHAR(4) NULL,
    clave_tipo_examen SMALLINT NULL,
    numero_de_acta NVARCHAR(50) NULL,
    descripcion_efectuado NVARCHAR(300) NULL,
    descripcion_materia NVARCHAR(200) NULL
);

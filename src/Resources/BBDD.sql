-- The game's database. CargarBBDD runs this script once, when the database file is not yet in the
-- data folder. Columns follow the fields of the game's classes of the same name, in their order.

-- Equipo 1 is the user's team. Rival teams are numbered from 2 and each tournament's matches are
-- its teams in id order. ganado = 1 marks a match the map lets the player play (the first match
-- of the first tournament, then each one after a won match); premio 'nulo' marks a reward already
-- collected, and a premio that is a number with cantidadPremio 0 is a gift player's id.
CREATE TABLE Equipo (
	idEquipo INTEGER PRIMARY KEY,
	poder INTEGER NOT NULL,
	nombre TEXT NOT NULL,
	idTorneo INTEGER NOT NULL,
	escudo TEXT NOT NULL,
	camiseta TEXT NOT NULL,
	ganado INTEGER NOT NULL,
	dificultad TEXT NOT NULL,
	cantidadPremio INTEGER NOT NULL,
	premio TEXT NOT NULL
);

INSERT INTO Equipo VALUES
(1, 0, 'Heroes FC', 0, 'Escudo001', 'color001', 0, '', 0, 'nulo'),
(2, 100, 'Rookies United', 1, 'Escudo012', 'color002', 1, 'dificultadfacil', 20, 'moneda'),
(3, 150, 'Iron Wolves', 1, 'Escudo023', 'color003', 0, 'dificultadmedia', 2, 'botellaazul'),
(4, 200, 'Red Falcons', 1, 'Escudo074', 'color004', 0, 'dificultaddificil', 0, '901'),
(5, 300, 'Thunder FC', 2, 'Escudo015', 'color005', 0, 'dificultadfacil', 200, 'poder'),
(6, 350, 'Fire Dragons', 2, 'Escudo095', 'color006', 0, 'dificultadmedia', 1, 'botellaroja'),
(7, 400, 'Golden Lions', 2, 'Escudo084', 'color007', 0, 'dificultaddificil', 100, 'moneda');

-- mercadodesbloqueado = 1 means the tournament's transfer market is still locked (it costs
-- preciodesbloqueo power); minutos is the energy refill countdown.
CREATE TABLE Torneo (
	preciodesbloqueo INTEGER NOT NULL,
	mercadodesbloqueado INTEGER NOT NULL,
	activo INTEGER NOT NULL,
	bloqueado INTEGER NOT NULL,
	idTorneo INTEGER PRIMARY KEY,
	nombre TEXT NOT NULL,
	premio INTEGER NOT NULL,
	minutos TEXT NOT NULL
);

INSERT INTO Torneo VALUES
(0, 0, 1, 0, 1, 'Amateur Cup', 500, '00:10:00'),
(500, 1, 0, 1, 2, 'Pro League', 1000, '00:08:00');

CREATE TABLE Habilidad (
	idhabilidad INTEGER PRIMARY KEY,
	keyNombre TEXT NOT NULL,
	bonificacion INTEGER NOT NULL,
	atributo TEXT NOT NULL,
	energia INTEGER NOT NULL,
	poder TEXT NOT NULL
);

INSERT INTO Habilidad VALUES
(1, 'chute_fuego', 20, 'disparo', 20, 'chute_fuego'),
(2, 'pase_especial', 15, 'pase', 10, 'pase_especial'),
(3, 'driblar_trueno', 20, 'regate', 15, 'driblar_trueno'),
(4, 'entrada_fuego', 20, 'entrada', 15, 'entrada_fuego'),
(5, 'atrapar_especial_mono', 25, 'atrapar', 20, 'atrapar_especial_mono'),
(6, 'chute_lobo1', 30, 'disparo', 30, 'chute_lobo1');

-- Players: numerocampo 1 to 11 are the starters (1 the keeper), 12 to 15 the bench. The user's
-- players are team 1, ids 1 to 13; rival team t has ids t01 to t11. Team 0 is the transfer
-- market: idTorneo is the tournament whose market offers the player (player 901 is the gift of
-- match 4 and is in no market). valorglobal is the mean of the five attributes.
CREATE TABLE Jugador (
	idjugador INTEGER PRIMARY KEY,
	numerocampo INTEGER NOT NULL,
	nombre TEXT NOT NULL,
	posicion TEXT NOT NULL,
	idEquipo INTEGER NOT NULL,
	valorglobal INTEGER NOT NULL,
	valorvelocidad INTEGER NOT NULL,
	valordefensa INTEGER NOT NULL,
	valorregate INTEGER NOT NULL,
	valordisparo INTEGER NOT NULL,
	valorpase INTEGER NOT NULL,
	valorenergiaactual INTEGER NOT NULL,
	valorenergiamaxima INTEGER NOT NULL,
	valorexperienciaactual INTEGER NOT NULL,
	valorexperienciamaxima INTEGER NOT NULL,
	valornivelactual INTEGER NOT NULL,
	valornivelmaximo INTEGER NOT NULL,
	valorfoto TEXT NOT NULL,
	valorEstrellas INTEGER NOT NULL,
	valorEsTitular TEXT NOT NULL,
	valorPrecioMoneda INTEGER NOT NULL,
	valorPrecioPoder INTEGER NOT NULL,
	valorPiel TEXT NOT NULL,
	idHabilidad1 INTEGER NOT NULL,
	idHabilidad2 INTEGER NOT NULL,
	idHabilidad3 INTEGER NOT NULL,
	idTorneo INTEGER NOT NULL
);

INSERT INTO Jugador VALUES
(1, 1, 'Steven Lennon', 'GK', 1, 38, 40, 55, 30, 25, 40, 100, 100, 0, 50, 1, 10, 'cara005', 1, 'si', 20, 50, 'E0AC69', 5, 0, 0, 1),
(2, 2, 'Wanma Good', 'DEF', 1, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara002', 1, 'si', 20, 50, 'C68642', 0, 0, 0, 1),
(3, 3, 'Django Coleman', 'DEF', 1, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara003', 1, 'si', 20, 50, '8D5524', 4, 0, 0, 1),
(4, 4, 'Mika Harper', 'DEF', 1, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara046', 1, 'si', 20, 50, 'FFDBAC', 0, 0, 0, 1),
(5, 5, 'Sergei Popov', 'DEF', 1, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara001', 1, 'si', 20, 50, 'F1C27D', 0, 0, 0, 1),
(6, 6, 'Nathan Figueroa', 'MF', 1, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara004', 2, 'si', 20, 50, 'E0AC69', 2, 0, 0, 1),
(7, 7, 'Isack Martinson', 'MF', 1, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara054', 2, 'si', 20, 50, 'C68642', 3, 0, 0, 1),
(8, 8, 'Israel Zosco', 'MF', 1, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara049', 2, 'si', 20, 50, '8D5524', 0, 0, 0, 1),
(9, 9, 'Marco Vitale', 'MF', 1, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara055', 2, 'si', 20, 50, 'FFDBAC', 0, 0, 0, 1),
(10, 10, 'Nico Takahashi', 'FWD', 1, 46, 55, 30, 50, 55, 40, 100, 100, 0, 50, 1, 10, 'cara047', 2, 'si', 20, 50, 'F1C27D', 1, 0, 0, 1),
(11, 11, 'Ivan Miller', 'FWD', 1, 46, 55, 30, 50, 55, 40, 100, 100, 0, 50, 1, 10, 'cara004', 2, 'si', 20, 50, 'E0AC69', 3, 0, 0, 1),
(12, 12, 'Sean Brown', 'GK', 1, 33, 35, 50, 25, 20, 35, 100, 100, 0, 50, 1, 10, 'cara001', 1, 'no', 20, 50, 'C68642', 0, 0, 0, 1),
(13, 13, 'Daniel Peterson', 'MF', 1, 40, 40, 35, 40, 35, 50, 100, 100, 0, 50, 1, 10, 'cara005', 1, 'no', 20, 50, '8D5524', 0, 0, 0, 1),
(201, 1, 'Alex Ramos', 'GK', 2, 33, 35, 50, 25, 20, 35, 100, 100, 0, 50, 1, 10, 'cara001', 1, 'si', 0, 0, 'E0AC69', 5, 0, 0, 0),
(202, 2, 'Bruno Berg', 'DEF', 2, 37, 40, 50, 30, 30, 35, 100, 100, 0, 50, 1, 10, 'cara002', 1, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(203, 3, 'Carlos Tanaka', 'DEF', 2, 37, 40, 50, 30, 30, 35, 100, 100, 0, 50, 1, 10, 'cara003', 1, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(204, 4, 'Dario Novak', 'DEF', 2, 37, 40, 50, 30, 30, 35, 100, 100, 0, 50, 1, 10, 'cara004', 1, 'si', 0, 0, 'FFDBAC', 4, 0, 0, 0),
(205, 5, 'Erik Okafor', 'DEF', 2, 37, 40, 50, 30, 30, 35, 100, 100, 0, 50, 1, 10, 'cara005', 1, 'si', 0, 0, 'F1C27D', 0, 0, 0, 0),
(206, 6, 'Felix Klein', 'MF', 2, 40, 40, 35, 40, 35, 50, 100, 100, 0, 50, 1, 10, 'cara046', 1, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(207, 7, 'Gino Duarte', 'MF', 2, 40, 40, 35, 40, 35, 50, 100, 100, 0, 50, 1, 10, 'cara047', 1, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(208, 8, 'Hugo Lopez', 'MF', 2, 40, 40, 35, 40, 35, 50, 100, 100, 0, 50, 1, 10, 'cara049', 1, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(209, 9, 'Ian Costa', 'MF', 2, 40, 40, 35, 40, 35, 50, 100, 100, 0, 50, 1, 10, 'cara054', 1, 'si', 0, 0, 'FFDBAC', 0, 0, 0, 0),
(210, 10, 'Jon Rossi', 'FWD', 2, 41, 50, 25, 45, 50, 35, 100, 100, 0, 50, 1, 10, 'cara055', 1, 'si', 0, 0, 'F1C27D', 1, 0, 0, 0),
(211, 11, 'Kai Silva', 'FWD', 2, 41, 50, 25, 45, 50, 35, 100, 100, 0, 50, 1, 10, 'cara001', 1, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(301, 1, 'Luca Moreau', 'GK', 3, 38, 40, 55, 30, 25, 40, 100, 100, 0, 50, 1, 10, 'cara002', 1, 'si', 0, 0, 'E0AC69', 5, 0, 0, 0),
(302, 2, 'Mateo Ramos', 'DEF', 3, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara003', 1, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(303, 3, 'Noah Berg', 'DEF', 3, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara004', 1, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(304, 4, 'Omar Tanaka', 'DEF', 3, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara005', 1, 'si', 0, 0, 'FFDBAC', 4, 0, 0, 0),
(305, 5, 'Pablo Novak', 'DEF', 3, 42, 45, 55, 35, 35, 40, 100, 100, 0, 50, 1, 10, 'cara046', 1, 'si', 0, 0, 'F1C27D', 0, 0, 0, 0),
(306, 6, 'Quinn Okafor', 'MF', 3, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara047', 1, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(307, 7, 'Raul Klein', 'MF', 3, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara049', 1, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(308, 8, 'Sami Duarte', 'MF', 3, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara054', 1, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(309, 9, 'Tomas Lopez', 'MF', 3, 45, 45, 40, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara055', 1, 'si', 0, 0, 'FFDBAC', 0, 0, 0, 0),
(310, 10, 'Ugo Costa', 'FWD', 3, 46, 55, 30, 50, 55, 40, 100, 100, 0, 50, 1, 10, 'cara001', 1, 'si', 0, 0, 'F1C27D', 1, 0, 0, 0),
(311, 11, 'Victor Rossi', 'FWD', 3, 46, 55, 30, 50, 55, 40, 100, 100, 0, 50, 1, 10, 'cara002', 1, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(401, 1, 'Alex Novak', 'GK', 4, 43, 45, 60, 35, 30, 45, 100, 100, 0, 50, 1, 10, 'cara003', 1, 'si', 0, 0, 'E0AC69', 5, 0, 0, 0),
(402, 2, 'Bruno Okafor', 'DEF', 4, 47, 50, 60, 40, 40, 45, 100, 100, 0, 50, 1, 10, 'cara004', 1, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(403, 3, 'Carlos Klein', 'DEF', 4, 47, 50, 60, 40, 40, 45, 100, 100, 0, 50, 1, 10, 'cara005', 1, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(404, 4, 'Dario Duarte', 'DEF', 4, 47, 50, 60, 40, 40, 45, 100, 100, 0, 50, 1, 10, 'cara046', 1, 'si', 0, 0, 'FFDBAC', 4, 0, 0, 0),
(405, 5, 'Erik Lopez', 'DEF', 4, 47, 50, 60, 40, 40, 45, 100, 100, 0, 50, 1, 10, 'cara047', 1, 'si', 0, 0, 'F1C27D', 0, 0, 0, 0),
(406, 6, 'Felix Costa', 'MF', 4, 50, 50, 45, 50, 45, 60, 100, 100, 0, 50, 1, 10, 'cara049', 1, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(407, 7, 'Gino Rossi', 'MF', 4, 50, 50, 45, 50, 45, 60, 100, 100, 0, 50, 1, 10, 'cara054', 1, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(408, 8, 'Hugo Silva', 'MF', 4, 50, 50, 45, 50, 45, 60, 100, 100, 0, 50, 1, 10, 'cara055', 1, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(409, 9, 'Ian Moreau', 'MF', 4, 50, 50, 45, 50, 45, 60, 100, 100, 0, 50, 1, 10, 'cara001', 1, 'si', 0, 0, 'FFDBAC', 0, 0, 0, 0),
(410, 10, 'Jon Ramos', 'FWD', 4, 51, 60, 35, 55, 60, 45, 100, 100, 0, 50, 1, 10, 'cara002', 1, 'si', 0, 0, 'F1C27D', 1, 0, 0, 0),
(411, 11, 'Kai Berg', 'FWD', 4, 51, 60, 35, 55, 60, 45, 100, 100, 0, 50, 1, 10, 'cara003', 1, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(501, 1, 'Luca Tanaka', 'GK', 5, 48, 50, 65, 40, 35, 50, 100, 100, 0, 50, 1, 10, 'cara004', 2, 'si', 0, 0, 'E0AC69', 5, 0, 0, 0),
(502, 2, 'Mateo Novak', 'DEF', 5, 52, 55, 65, 45, 45, 50, 100, 100, 0, 50, 1, 10, 'cara005', 2, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(503, 3, 'Noah Okafor', 'DEF', 5, 52, 55, 65, 45, 45, 50, 100, 100, 0, 50, 1, 10, 'cara046', 2, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(504, 4, 'Omar Klein', 'DEF', 5, 52, 55, 65, 45, 45, 50, 100, 100, 0, 50, 1, 10, 'cara047', 2, 'si', 0, 0, 'FFDBAC', 4, 0, 0, 0),
(505, 5, 'Pablo Duarte', 'DEF', 5, 52, 55, 65, 45, 45, 50, 100, 100, 0, 50, 1, 10, 'cara049', 2, 'si', 0, 0, 'F1C27D', 0, 0, 0, 0),
(506, 6, 'Quinn Lopez', 'MF', 5, 55, 55, 50, 55, 50, 65, 100, 100, 0, 50, 1, 10, 'cara054', 2, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(507, 7, 'Raul Costa', 'MF', 5, 55, 55, 50, 55, 50, 65, 100, 100, 0, 50, 1, 10, 'cara055', 2, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(508, 8, 'Sami Rossi', 'MF', 5, 55, 55, 50, 55, 50, 65, 100, 100, 0, 50, 1, 10, 'cara001', 2, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(509, 9, 'Tomas Silva', 'MF', 5, 55, 55, 50, 55, 50, 65, 100, 100, 0, 50, 1, 10, 'cara002', 2, 'si', 0, 0, 'FFDBAC', 0, 0, 0, 0),
(510, 10, 'Ugo Moreau', 'FWD', 5, 56, 65, 40, 60, 65, 50, 100, 100, 0, 50, 1, 10, 'cara003', 2, 'si', 0, 0, 'F1C27D', 1, 0, 0, 0),
(511, 11, 'Victor Ramos', 'FWD', 5, 56, 65, 40, 60, 65, 50, 100, 100, 0, 50, 1, 10, 'cara004', 2, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(601, 1, 'Alex Duarte', 'GK', 6, 53, 55, 70, 45, 40, 55, 100, 100, 0, 50, 1, 10, 'cara005', 2, 'si', 0, 0, 'E0AC69', 5, 0, 0, 0),
(602, 2, 'Bruno Lopez', 'DEF', 6, 57, 60, 70, 50, 50, 55, 100, 100, 0, 50, 1, 10, 'cara046', 2, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(603, 3, 'Carlos Costa', 'DEF', 6, 57, 60, 70, 50, 50, 55, 100, 100, 0, 50, 1, 10, 'cara047', 2, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(604, 4, 'Dario Rossi', 'DEF', 6, 57, 60, 70, 50, 50, 55, 100, 100, 0, 50, 1, 10, 'cara049', 2, 'si', 0, 0, 'FFDBAC', 4, 0, 0, 0),
(605, 5, 'Erik Silva', 'DEF', 6, 57, 60, 70, 50, 50, 55, 100, 100, 0, 50, 1, 10, 'cara054', 2, 'si', 0, 0, 'F1C27D', 0, 0, 0, 0),
(606, 6, 'Felix Moreau', 'MF', 6, 60, 60, 55, 60, 55, 70, 100, 100, 0, 50, 1, 10, 'cara055', 2, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(607, 7, 'Gino Ramos', 'MF', 6, 60, 60, 55, 60, 55, 70, 100, 100, 0, 50, 1, 10, 'cara001', 2, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(608, 8, 'Hugo Berg', 'MF', 6, 60, 60, 55, 60, 55, 70, 100, 100, 0, 50, 1, 10, 'cara002', 2, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(609, 9, 'Ian Tanaka', 'MF', 6, 60, 60, 55, 60, 55, 70, 100, 100, 0, 50, 1, 10, 'cara003', 2, 'si', 0, 0, 'FFDBAC', 0, 0, 0, 0),
(610, 10, 'Jon Novak', 'FWD', 6, 61, 70, 45, 65, 70, 55, 100, 100, 0, 50, 1, 10, 'cara004', 2, 'si', 0, 0, 'F1C27D', 1, 0, 0, 0),
(611, 11, 'Kai Okafor', 'FWD', 6, 61, 70, 45, 65, 70, 55, 100, 100, 0, 50, 1, 10, 'cara005', 2, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(701, 1, 'Luca Klein', 'GK', 7, 58, 60, 75, 50, 45, 60, 100, 100, 0, 50, 1, 10, 'cara046', 2, 'si', 0, 0, 'E0AC69', 5, 0, 0, 0),
(702, 2, 'Mateo Duarte', 'DEF', 7, 62, 65, 75, 55, 55, 60, 100, 100, 0, 50, 1, 10, 'cara047', 2, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(703, 3, 'Noah Lopez', 'DEF', 7, 62, 65, 75, 55, 55, 60, 100, 100, 0, 50, 1, 10, 'cara049', 2, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(704, 4, 'Omar Costa', 'DEF', 7, 62, 65, 75, 55, 55, 60, 100, 100, 0, 50, 1, 10, 'cara054', 2, 'si', 0, 0, 'FFDBAC', 4, 0, 0, 0),
(705, 5, 'Pablo Rossi', 'DEF', 7, 62, 65, 75, 55, 55, 60, 100, 100, 0, 50, 1, 10, 'cara055', 2, 'si', 0, 0, 'F1C27D', 0, 0, 0, 0),
(706, 6, 'Quinn Silva', 'MF', 7, 65, 65, 60, 65, 60, 75, 100, 100, 0, 50, 1, 10, 'cara001', 2, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(707, 7, 'Raul Moreau', 'MF', 7, 65, 65, 60, 65, 60, 75, 100, 100, 0, 50, 1, 10, 'cara002', 2, 'si', 0, 0, 'C68642', 0, 0, 0, 0),
(708, 8, 'Sami Ramos', 'MF', 7, 65, 65, 60, 65, 60, 75, 100, 100, 0, 50, 1, 10, 'cara003', 2, 'si', 0, 0, '8D5524', 0, 0, 0, 0),
(709, 9, 'Tomas Berg', 'MF', 7, 65, 65, 60, 65, 60, 75, 100, 100, 0, 50, 1, 10, 'cara004', 2, 'si', 0, 0, 'FFDBAC', 0, 0, 0, 0),
(710, 10, 'Ugo Tanaka', 'FWD', 7, 66, 75, 50, 70, 75, 60, 100, 100, 0, 50, 1, 10, 'cara005', 2, 'si', 0, 0, 'F1C27D', 1, 0, 0, 0),
(711, 11, 'Victor Novak', 'FWD', 7, 66, 75, 50, 70, 75, 60, 100, 100, 0, 50, 1, 10, 'cara046', 2, 'si', 0, 0, 'E0AC69', 0, 0, 0, 0),
(901, 0, 'Leo Santos', 'FWD', 0, 71, 80, 55, 75, 80, 65, 100, 100, 0, 50, 1, 10, 'cara047', 3, 'no', 100, 300, 'E0AC69', 6, 0, 0, 0),
(1001, 0, 'Oliver Perez', 'DEF', 0, 52, 55, 65, 45, 45, 50, 100, 100, 0, 50, 1, 10, 'cara004', 2, 'no', 50, 100, 'E0AC69', 4, 0, 0, 1),
(1002, 0, 'Karl Dern', 'MF', 0, 55, 55, 50, 55, 50, 65, 100, 100, 0, 50, 1, 10, 'cara001', 2, 'no', 50, 100, 'C68642', 2, 0, 0, 1),
(1003, 0, 'Piotr Berson', 'FWD', 0, 56, 65, 40, 60, 65, 50, 100, 100, 0, 50, 1, 10, 'cara002', 2, 'no', 50, 100, '8D5524', 6, 0, 0, 1),
(1004, 0, 'Allan Payne', 'GK', 0, 48, 50, 65, 40, 35, 50, 100, 100, 0, 50, 1, 10, 'cara003', 2, 'no', 50, 100, 'FFDBAC', 5, 0, 0, 1),
(2001, 0, 'Scott Simpson', 'DEF', 0, 62, 65, 75, 55, 55, 60, 100, 100, 0, 50, 1, 10, 'cara003', 3, 'no', 80, 200, 'E0AC69', 4, 0, 0, 2),
(2002, 0, 'Rick Roman', 'MF', 0, 65, 65, 60, 65, 60, 75, 100, 100, 0, 50, 1, 10, 'cara003', 3, 'no', 80, 200, 'C68642', 2, 3, 0, 2),
(2003, 0, 'Kenji Mori', 'FWD', 0, 66, 75, 50, 70, 75, 60, 100, 100, 0, 50, 1, 10, 'cara005', 3, 'no', 80, 200, '8D5524', 1, 3, 0, 2);

CREATE TABLE DailyReward (
	idDaily INTEGER PRIMARY KEY,
	tipoReward TEXT NOT NULL,
	cantidadReward INTEGER NOT NULL
);

INSERT INTO DailyReward VALUES
(1, 'moneda', 50),
(2, 'poder', 200),
(3, 'botellaazul', 2),
(4, 'botellaroja', 1),
(5, 'moneda', 100);

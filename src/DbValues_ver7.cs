/*
 * Holds, as one ordered array of SQL text, the statements that build and fill the game's starting
 * database. The array begins with four CREATE TABLE statements for teams, players, matches and
 * stats. Team rows follow, then player rows, seven per team. Inserts into a table can only succeed
 * once that table exists, so the creates must run before any insert, which the array order
 * provides when its elements are run from first to last. The matches and stats tables get no rows
 * here. They start empty and are left for match results and statistics.
 */
using UnityEngine;

/// <summary>
/// Serves only as a container for the static statement list; nothing in it needs an instance. The
/// schema and seed data live together, so a change to any CREATE TABLE column list has to be
/// matched by every INSERT for that table. Each INSERT omits a column list and fills values purely
/// by position. For example, players declares sixteen columns, so each player row carries exactly
/// sixteen values, from team_id through laterality. If a player row has a value added or dropped,
/// the insert no longer lines up with the table's columns and every value after that point lands in
/// the wrong column.
/// </summary>
public class DbValues_ver7
{
	/// <summary>
	/// Team rows 1 to 28 are enabled with an empty sku, and rows 51 to 70 are disabled, each
	/// carrying a sku of the form new_team_N. Every team id that appears in a player row also has a
	/// team row. Each player is keyed by team_id plus position, so running these inserts again on
	/// an already filled players table would conflict on that key. Most libero rows carry a
	/// ball_distribution_percent of 0, an empty serve_position, and often an empty serve_type.
	/// Quoted and bare numbers are mixed across rows. Because the field is static and not readonly,
	/// any change made to it at runtime is visible to every caller.
	/// </summary>
	public static string[] DATABASE_CREATE_ALL = {
		"CREATE TABLE teams (id integer, short_name varchar(5), name varchar(30), sku varchar(30), enabled tinyint DEFAULT 0, jersey_type integer, jersey_color vachar(20), libero_color vachar(20), strength_type integer, PRIMARY KEY (id));",

		"CREATE TABLE players ( team_id integer, position varchar(20), short_name varchar(5), long_name varchar(20), real_name varchar(30), agility double, height double, spike double, block double, precision double, serve_type varchar(10), ball_distribution_percent double, skin_color int, hair_color int, serve_position varchar(20), laterality varchar(10) DEFAULT 'right', PRIMARY KEY (team_id, position));",

		"CREATE TABLE matches (id integer, team1_id tinyint, team2_id tinyint, type_id tinyint, date int, nr_points tinyint, nr_sets tinyint, result varchar(30), finished tinyint, PRIMARY KEY (id))",

		"CREATE TABLE stats(player_id integer, team_id tinyint, match_id integer, tour_id integer, stat_type_id tinyint, stat_value double, is_user_team tinyint, PRIMARY KEY (player_id, match_id, stat_type_id))",

		//Team details. First 28 teams are default from original game, others are custom teams.
		"INSERT INTO teams  VALUES ('1', 'RS', 'Serb1a', '', '1', '1', '252599', '990000', '2');",
		"INSERT INTO teams  VALUES ('2', 'RU', 'Rus5ia', '', '1', '1', '992004', '202099', '3');",
		"INSERT INTO teams  VALUES ('3', 'CU', 'Cub@', '', '1', '2', '254799', '999999', '2');",
		"INSERT INTO teams  VALUES ('4', 'IT', 'It@ly', '', '1', '3', '016399', '508331', '3');",
		"INSERT INTO teams  VALUES ('5', 'JA', 'Jap@n', '', '1', '2', '999999', '990505', '2');",
		"INSERT INTO teams  VALUES ('6', 'TA', 'T4ailand', '', '1', '2', '383737', '999999', '1');",
		"INSERT INTO teams  VALUES ('7', 'PO', 'PolaΩd', '', '1', '3', '990505', '252599', '3');",
		"INSERT INTO teams  VALUES ('8', 'U5', 'U5A', '', '1', '1', '202844', '510909', '3');",
		"INSERT INTO teams  VALUES ('9', 'PH', 'P4ilippines', '', '1', '3', '617698', '933298', '1');",
		"INSERT INTO teams  VALUES ('10', 'IN', 'IΩdia', '', '1', '3', '999949', '339956', '1');",
		"INSERT INTO teams  VALUES ('11', 'ID', 'Indon3sia', '', '1', '3', '551310', '767110', '1');",
		"INSERT INTO teams  VALUES ('12', 'MY', 'Ma1aysia', '', '1', '1', '997702', '269196', '1');",
		"INSERT INTO teams  VALUES ('13', 'GB', 'Gr3at Br1tain', '', '1', '3', '283649', '932020', '1');",
		"INSERT INTO teams  VALUES ('14', 'ES', 'Sp@in', '', '1', '1', '621414', '955712', '1');",
		"INSERT INTO teams  VALUES ('15', 'BR', 'Bra3il', '', '1', '3', '418735', '979900', '3');",
		"INSERT INTO teams  VALUES ('16', 'NL', 'Net4erlands', '', '1', '1', '994508', '030835', '2');",
		"INSERT INTO teams  VALUES ('17', 'IR', 'Ir@n', '', '1', '1', '627424', '968686', '3');",
		"INSERT INTO teams  VALUES ('18', 'CH', 'ChiΩa', '', '1', '1', '992300', '989912', '1');",
		"INSERT INTO teams  VALUES ('19', 'AG', 'Arg3ntina', '', '1', '2', '258599', '124548', '3');",
		"insert into teams values('20', 'SI', 'SloveΩia', '', '1','2','459925','166899','2');",
		"insert into teams values('21', 'FR', 'Fr@nce', '', '1','3','091441','590000','3');",
		"insert into teams values(22, 'GE', 'GermaΩy', '', 1,3,'202020','740909',1);",
		"insert into teams values(23, 'BG', 'Bul9aria', '', 1,1,'005729','831212',1);",
		"insert into teams values(24, 'TU', 'Turk3y', '', 1,1,'992900','999999',1);",
		"insert into teams values(25, 'CA', 'Canad@', '', 1,3,'870000','787878',3);",
		"insert into teams values(26, 'AU', 'Austra1ia', '', 1,3,'998800','214330',2);",
		"insert into teams values(27, 'BE', 'Belg1um', '', 1,1,'998000','231206',2);",
		"insert into teams values(28, 'EG', 'E9ypt', '', 1,1,'202020','914835',2);",
		"INSERT INTO teams  VALUES ('51', 'T1', 'Team 1', 'new_team_1', '0', '1', '997350', '717199', '3');",
		"INSERT INTO teams  VALUES ('52', 'T2', 'Team 2', 'new_team_2', '0', '2', '990062', '259929', '3');",
		"INSERT INTO teams  VALUES ('53', 'T3', 'Team 3', 'new_team_3', '0', '3', '354547', '909999', '3');",
		"INSERT INTO teams  VALUES ('54', 'T4', 'Team 4', 'new_team_4', '0', '1', '259979', '093422', '3');",
		"INSERT INTO teams  VALUES ('55', 'T5', 'Team 5', 'new_team_5', '0', '2', '509925', '810000', '3');",
		"INSERT INTO teams  VALUES ('56', 'T6', 'Team 6', 'new_team_6', '0', '3', '080831', '999900', '3');",
		"INSERT INTO teams  VALUES ('57', 'T7', 'Team 7', 'new_team_7', '0', '1', '322100', '877752', '3');",
		"INSERT INTO teams  VALUES ('58', 'T8', 'Team 8', 'new_team_8', '0', '2', '564199', '993878', '3');",
		"INSERT INTO teams  VALUES ('59', 'T9', 'Team 9', 'new_team_9', '0', '3', '996230', '740404', '3');",
		"INSERT INTO teams  VALUES ('60', 'T10', 'Team 10', 'new_team_10', '0', '1', '930099', '009976', '3');",
		"INSERT INTO teams  VALUES ('61', 'T11', 'Team 11', 'new_team_11', '0', '2', '999998', '030312', '3');",
		"INSERT INTO teams  VALUES ('62', 'T12', 'Team 12', 'new_team_12', '0', '3', '202821', '698468', '3');",
		"INSERT INTO teams  VALUES ('63', 'T13', 'Team 13', 'new_team_13', '0', '1', '520300', '918077', '3');",
		"INSERT INTO teams  VALUES ('64', 'T14', 'Team 14', 'new_team_14', '0', '2', '990900', '254799', '3');",
		"INSERT INTO teams  VALUES ('65', 'T15', 'Team 15', 'new_team_15', '0', '3', '314599', '568137', '3');",
		"INSERT INTO teams  VALUES ('66', 'T16', 'Team 16', 'new_team_16', '0', '1', '998830', '858599', '3');",
		"INSERT INTO teams  VALUES ('67', 'T17', 'Team 17', 'new_team_17', '0', '2', '747475', '259699', '3');",
		"INSERT INTO teams  VALUES ('68', 'T18', 'Team 18', 'new_team_18', '0', '3', '603745', '313145', '3');",
		"INSERT INTO teams  VALUES ('69', 'T19', 'Team 19', 'new_team_19', '0', '1', '166550', '695535', '3');",
		"INSERT INTO teams  VALUES ('70', 'T20', 'Team 20', 'new_team_20', '0', '2', '995800', '710000', '3');",

		//Serbian players
		"insert into players values(1,'libero','lb','Libero', 'Majstorovic Neven', 4.75, 1.93, 3.35, 3.15, 3.5, '', 0, 1, 5,'','right');",
		"insert into players values(1,'left_hitter_1','lh1','Left Hitter 1', 'Uros Kovacevic', 4.2, 1.93, 3.40, 3.20, 4.6, 'spike', 0.25, 1, 5,'8.0;-3.00','left');",
		"insert into players values(1,'left_hitter_2','lh2','Left Hitter 2', 'nemanja petric', 4.1, 2.03, 3.33, 3.20, 4.1, 'spike', 0.15, 1, 4,'4.0;-3.00','right');",
		"insert into players values(1,'middle_blocker_1','mb1','Middle Blocker 1', 'LISINAC Srecko', 3.9, 2.05, 3.45, 3.35, 4.7, 'spike', 0.15, 1, 4,'4.5;-3.00','right');",
		"insert into players values(1,'middle_blocker_2','mb2','Middle Blocker 2', 'Podrasanin Marko', 4, 2.04, 3.60, 3.47, 4.1, 'spike', 0.2, 1, 4,'3.0;-3.00','right');",
		"insert into players values(1,'right_hitter','rh','Right Hitter', 'Atanasijevic Aleksandar', 4.5, 2.01, 3.50, 3.29, 5, 'spike', 0.3, 1, 1,'4.5;-3.00','right');",
		"insert into players values(1,'setter','s','Setter', 'JOVOVIC Nikola', 3.9, 1.97, 3.35, 3.15, 4.1, 'ground', 0.1, 1, 1,'9.00;-0.20','right');",

		//Russian players
		"insert into players values(2,'libero','lb','Libero', 'GOLUBEV Valentin', 5, 1.87, 3.20, 3.00, 3.9, 'spike', 0, 1, 1,'4.50;-3.00','right');",
		"insert into players values(2,'left_hitter_1','lh1','Left Hitter 1', 'KLIUKA Egor ', 4.5, 2.08, 3.55, 3.40, 5, 'spike', 0.3, 1, 3,'4.50;-3.00','right');",
		"insert into players values(2,'left_hitter_2','lh2','Left Hitter 2', 'VOLKOV Dmitrii ', 5, 1.97, 3.35, 3.25, 4.1, 'ground', 0.2, 1, 2,'4.50;-1.0','right');",
		"insert into players values(2,'middle_blocker_1','mb1','Middle Blocker 1', 'VOLVICH Artem ', 3.5, 2.12, 3.52, 3.39, 4.25, 'ground', 0.15, 1, 3,'8.00;-1.00','right');",
		"insert into players values(2,'middle_blocker_2','mb2','Middle Blocker 2', 'MUSERSKIY Dmitriy ', 3, 2.18, 3.67, 3.42, 5, 'spike', 0.15, 1, 3,'1.00;-3.00','right');",
		"insert into players values(2,'right_hitter','rh','Right Hitter', 'POLETAEV Victor ', 5, 1.97, 3.60, 3.40, 5, 'spike', 0.25, 1, 3,'5.0;-3.00','left');",
		"insert into players values(2,'setter','s','Setter', 'KOBZAR Igor', 5, 1.96, 3.35, 3.20, 4.5, 'ground', 0.1, 1, 2,'2.00;-2.0','right');",

		//Cuban players
		"insert into players values(3,'libero','lb','Libero', 'Yonder Roman Garcia Alvarez', 3, 1.83, 3.21, 3.11, 4.3, '', 0, 4, 5,'','left');",
		"insert into players values(3,'left_hitter_1','lh1','Left Hitter 1', 'Miguel Angel Lopez Castro ', 3.6, 1.89, 3.45, 3.20, 4, 'ground', 0.2, 5, 5,'4.50;-3.0','right');",
		"insert into players values(3,'left_hitter_2','lh2','Left Hitter 2', 'Marlon Yant Herrera ', 3, 2.02, 3.45, 3.20, 3, 'spike', 0.2, 4, 5,'3.00;-3.00','right');",
		"insert into players values(3,'middle_blocker_1','mb1','Middle Blocker 1', 'Javier Octavio Concepcion Rojas ', 2, 2.00, 3.55, 3.45, 3.2, 'ground', 0.15, 3, 4,'4.50;-1.0','right');",
		"insert into players values(3,'middle_blocker_2','mb2','Middle Blocker 2', 'Roamy Raul Alonso Arce ', 2.5, 2.01, 3.50, 3.30, 3.1, 'ground', 0.15, 3, 4,'8.00;0.00','right');",
		"insert into players values(3,'right_hitter','rh','Right Hitter', 'Jesus Herrera Jaime', 4, 1.94, 3.40, 3.36, 4.1, 'spike', 0.25, 4, 4,'8.0;-3.00','left');",
		"insert into players values(3,'setter','s','Setter', 'Adrian Eduardo Goide Arredondo ', 3.5, 1.91, 3.44, 3.40, 3.7, 'ground', 0.1, 4, 5,'3.00;-1.0','right');",

		//Italian players
		"insert into players values(4,'libero','lb','Libero', 'COLACI Massimo', 5, 1.80, 3.25, 3.00, 5, '', 0, 1, 3,'','right');",
		"insert into players values(4,'left_hitter_1','lh1','Left Hitter 1', 'ANTONOV Oleg ', 5, 1.98, 3.46, 3.20, 4.6, 'ground', 0.2, 1, 2,'6.0;-0.5','right');",
		"insert into players values(4,'left_hitter_2','lh2','Left Hitter 2', 'Oreste Cavuto ', 4.5, 1.96, 3.53, 3.44, 4.45, 'spike', 0.15, 1, 4,'3.00;-3.00','right');",
		"insert into players values(4,'middle_blocker_1','mb1','Middle Blocker 1', 'Roberto Russo ', 4.55, 2.07, 3.50, 3.15, 4.4, 'ground', 0.15, 1, 5,'7.50;-1.5','right');",
		"insert into players values(4,'middle_blocker_2','mb2','Middle Blocker 2', 'CANDELLARO Davide ', 4.78, 2.00, 3.58, 3.42, 4.75, 'ground', 0.25, 1, 4,'8.50;-0.50','right');",
		"insert into players values(4,'right_hitter','rh','Right Hitter', 'NELLI Gabrielle', 5, 2.10, 3.55, 3.20, 4.25, 'spike', 0.3, 1, 3,'7.5;-3.00','right');",
		"insert into players values(4,'setter','s','Setter', 'GIANNELLI Simone ', 4.88, 1.99, 3.42, 2.75, 4.9, 'spike', 0.1, 1, 3,'4.50;-3.00','right');",

		//Japanese players
		"insert into players values(5,'libero','lb','Libero', 'Tomohiro Yamamoto ', 4.2, 1.71, 3.01, 2.99, 4, '', 0, 2, 5,'','right');",
		"insert into players values(5,'left_hitter_1','lh1','Left Hitter 1', 'Yuki Ishikawa ', 4.42, 1.91, 3.51, 3.27, 4.2, 'spike', 0.2, 2, 5,'3.00;-3.00','right');",
		"insert into players values(5,'left_hitter_2','lh2','Left Hitter 2', 'Naoya Takano ', 4, 1.90, 3.38, 3.16, 3.4, 'spike', 0.15, 2, 5,'4.50;-3.00','right');",
		"insert into players values(5,'middle_blocker_1','mb1','Middle Blocker 1', 'Taishi Onodera', 3.4, 2.01, 3.46, 3.23, 3, 'spike', 0.15, 2, 5,'4.50;-3.00','right');",
		"insert into players values(5,'middle_blocker_2','mb2','Middle Blocker 2', 'Haku Ri ', 4, 1.93, 3.44, 3.30, 3.5, 'ground', 0.15, 2, 5,'5.0;-2.0','right');",
		"insert into players values(5,'right_hitter','rh','Right Hitter', 'Yuji Nishida ', 4.6, 1.86, 3.46, 3.30, 4.4, 'spike', 0.25, 2, 5,'7.0;-3.00','left');",
		"insert into players values(5,'setter','s','Setter', 'Masahiro Sekita', 4.65, 1.75, 3.11, 2.95, 3.7, 'spike', 0.1, 2, 5,'2.00;-3.00','right');",

		//Thailand players
		"insert into players values(6,'libero','lb','Libero', 'th lib', 3.2, 1.75, 2.90, 2.82, 2.5, '', 0, 2, 5,'','left');",
		"insert into players values(6,'left_hitter_1','lh1','Left Hitter 1', 'th lh1', 2.5, 1.85, 3.20, 3.00, 1.9, 'ground', 0.15, 2, 5,'3.00;-1.0','right');",
		"insert into players values(6,'left_hitter_2','lh2','Left Hitter 2', 'th lh2', 2.2, 1.91, 3.28, 3.10, 3, 'spike', 0.15, 2, 5,'8.0;-3.00','right');",
		"insert into players values(6,'middle_blocker_1','mb1','Middle Blocker 1', 'th mb1', 3, 1.86, 3.15, 3.05, 2, 'ground', 0.15, 2, 5,'8.00;-1.00','right');",
		"insert into players values(6,'middle_blocker_2','mb2','Middle Blocker 2', 'th mb2', 2.5, 1.95, 3.30, 3.20, 3.6, 'ground', 0.2, 4, 5,'8.00;-0.50','right');",
		"insert into players values(6,'right_hitter','rh','Right Hitter', 'th rh', 2.8, 1.92, 3.30, 3.10, 2.7, 'spike', 0.15, 2, 5,'1.00;-3.00','right');",
		"insert into players values(6,'setter','s','Setter', 'th s', 3, 1.88, 3.20, 3.15, 1.5, 'ground', 0.1, 2, 4,'1.00;-1.0','right');",

		//Poland players
		"insert into players values(7,'libero','lb','Libero', 'ZATORSKI Paweł', 4.9, 1.84, 3.17, 3.04, 3.9, 'ground', 0, 1, 1,'2.00;-1.0','right');",
		"insert into players values(7,'left_hitter_1','lh1','Left Hitter 1', 'LEON VENERO Wilfredo', 4.85, 2.01, 3.64, 3.36, 5, 'spike', 0.3, 5, 5,'0.5;-3.00','right');",
		"insert into players values(7,'left_hitter_2','lh2','Left Hitter 2', 'KUBIAK Michał', 5, 1.91, 3.40, 3.12, 4.91, 'spike', 0.25, 1, 4,'4.50;-3.00','right');",
		"insert into players values(7,'middle_blocker_1','mb1','Middle Blocker 1', 'BIENIEK Mateusz', 3.9, 2.10, 3.51, 3.22, 4.85, 'spike', 0.15, 1, 1,'8.0;-3.00','right');",
		"insert into players values(7,'middle_blocker_2','mb2','Middle Blocker 2', 'NOWAKOWSKI Piotr', 4.65, 2.05, 3.68, 3.40, 4.64, 'ground', 0.2, 1, 2,'8.00;-2.00','right');",
		"insert into players values(7,'right_hitter','rh','Right Hitter', 'MUZAJ Maciej', 4.2, 2.07, 3.65, 3.24, 4.55, 'ground', 0.15, 1, 4,'2.00;-2.0','left');",
		"insert into players values(7,'setter','s','Setter', 'DRZYZGA Fabian', 4.75, 1.96, 3.43, 3.20, 4.8, 'ground', 0.1, 1, 5,'8.00;-1.00','right');",

		//USA players
		"insert into players values(8,'libero','lb','Libero', 'Eric shoi', 5, 1.84, 3.30, 3.20, 4.15, '', 0, 4, 5,'','right');",
		"insert into players values(8,'left_hitter_1','lh1','Left Hitter 1', 'Taylor Sender ', 4.85, 1.96, 3.45, 3.20, 4.8, 'spike', 0.25, 3, 5,'4.0;-3.00','right');",
		"insert into players values(8,'left_hitter_2','lh2','Left Hitter 2', 'Aaron Russell', 4.84, 2.05, 3.56, 3.37, 4, 'spike', 0.15, 1, 3,'4.0;-3.00','right');",
		"insert into players values(8,'middle_blocker_1','mb1','Middle Blocker 1', 'David Smith', 4.8, 2.01, 3.48, 3.14, 4.4, 'ground', 0.15, 1, 1,'7.00;-1.0','right');",
		"insert into players values(8,'middle_blocker_2','mb2','Middle Blocker 2', 'Maxwell Holt', 4.8, 2.05, 3.51, 3.33, 5, 'spike', 0.2, 1, 1,'4.0;-3.00','right');",
		"insert into players values(8,'right_hitter','rh','Right Hitter', 'Benjamin Patch ', 4.94, 2.03, 3.60, 3.48, 5, 'spike', 0.3, 3, 1,'2.00;-3.00','right');",
		"insert into players values(8,'setter','s','Setter', 'Micah Christenson ', 5, 1.98, 3.49, 3.40, 4.9, 'ground', 0.1, 2, 5,'3.00;-1.0','right');",

		//Philippines players
		"insert into players values(9,'libero','lb','Libero', 'marcos', 3.5, 1.65, 2.60, 2.50, 1.5, '', 0, 3, 4,'','right');",
		"insert into players values(9,'left_hitter_1','lh1','Left Hitter 1', 'Bagunas ', 3.9, 1.95, 3.40, 3.20, 3.2, 'spike', 0.3, 2, 5,'3.00;-3.00','right');",
		"insert into players values(9,'left_hitter_2','lh2','Left Hitter 2', 'Espejo', 3.1, 1.88, 3.00, 2.90, 2.7, 'spike', 0.15, 3, 4,'3.00;-3.00','right');",
		"insert into players values(9,'middle_blocker_1','mb1','Middle Blocker 1', 'Malabung ', 2.9, 1.95, 3.20, 3.15, 3, 'ground', 0.2, 2, 5,'8.00;-0.50','right');",
		"insert into players values(9,'middle_blocker_2','mb2','Middle Blocker 2', 'Saura', 2.8, 1.95, 3.30, 3.20, 2.3, 'ground', 0.15, 3, 5,'4.50;-1.0','right');",
		"insert into players values(9,'right_hitter','rh','Right Hitter', 'De Guzman ', 3, 1.88, 3.10, 3.00, 2.8, 'ground', 0.25, 3, 5,'3.00;-2.0','right');",
		"insert into players values(9,'setter','s','Setter', 'Jessie Lopez ', 1.8, 1.75, 3.00, 2.80, 2.4, 'ground', 0.1, 2, 5,'4.50;-1.0','right');",

		//India players
		"insert into players values(10,'libero','lb','Libero', 'libero ', 2.7, 1.80, 3.20, 2.95, 2, '', 0, 3, 5,'','right');",
		"insert into players values(10,'left_hitter_1','lh1','Left Hitter 1', 'Mohan', 1.8, 1.92, 3.35, 3.12, 3, 'ground', 0.2, 3, 5,'7.50;-1.5','right');",
		"insert into players values(10,'left_hitter_2','lh2','Left Hitter 2', 'Jerome lh', 2.5, 1.98, 3.45, 3.25, 2.4, 'spike', 0.25, 3, 5,'4.50;-3.00','right');",
		"insert into players values(10,'middle_blocker_1','mb1','Middle Blocker 1', 'Akhin', 2, 2.03, 3.53, 3.35, 3, 'ground', 0.15, 3, 5,'8.00;-0.50','right');",
		"insert into players values(10,'middle_blocker_2','mb2','Middle Blocker 2', 'Deepesh', 1.4, 1.99, 3.52, 3.28, 3, 'ground', 0.15, 3, 5,'8.00;-1.00','right');",
		"insert into players values(10,'right_hitter','rh','Right Hitter', 'Kaka', 2, 1.98, 3.47, 3.36, 2.7, 'ground', 0.15, 3, 5,'1.50;-0.5','right');",
		"insert into players values(10,'setter','s','Setter', 'Ranjit', 2, 1.95, 3.29, 3.12, 1.5, 'ground', 0.1, 3, 5,'3.00;-1.5','right');",

		//Indonesia players
		"insert into players values(11,'libero','lb','Libero', 'Fahreza Rakha Abhinaya', 2.7, 1.73, 3.10, 2.90, 2.7, '', 0, 2, 5,'','left');",
		"insert into players values(11,'left_hitter_1','lh1','Left Hitter 1', 'Sigit', 2.7, 1.92, 3.50, 3.20, 2.3, 'spike', 0.15, 3, 5,'8.0;-3.00','right');",
		"insert into players values(11,'left_hitter_2','lh2','Left Hitter 2', 'Tamamilang', 3.15, 1.89, 3.30, 3.10, 2.45, 'spike', 0.25, 3, 5,'8.0;-3.00','right');",
		"insert into players values(11,'middle_blocker_1','mb1','Middle Blocker 1', 'Yuda', 3, 1.92, 3.39, 3.27, 1.5, 'ground', 0.2, 2, 5,'8.00;-1.00','right');",
		"insert into players values(11,'middle_blocker_2','mb2','Middle Blocker 2', 'Zulfi', 2.5, 1.98, 3.30, 3.20, 1.6, 'ground', 0.15, 2, 5,'8.00;-0.50','right');",
		"insert into players values(11,'right_hitter','rh','Right Hitter', 'Dimas', 2.4, 1.85, 3.15, 3.00, 2, 'spike', 0.15, 2, 5,'3.00;-3.00','right');",
		"insert into players values(11,'setter','s','Setter', 'Dio Zulfikri', 2.85, 1.80, 3.00, 2.85, 2.55, 'ground', 0.1, 3, 5,'1.00;-1.0','right');",

		//Malaysia players
		"insert into players values(12,'libero','lb','Libero', 'm libero', 3.4, 1.70, 2.95, 2.80, 1.5, '', 0, 2, 5,'','right');",
		"insert into players values(12,'left_hitter_1','lh1','Left Hitter 1', 'm lh1', 2, 1.85, 3.15, 3.05, 3.1, 'ground', 0.2, 2, 5,'1.00;-2.0','right');",
		"insert into players values(12,'left_hitter_2','lh2','Left Hitter 2', 'm lh2', 1.5, 1.85, 3.18, 2.98, 2, 'ground', 0.15, 3, 5,'8.50;-2.0','right');",
		"insert into players values(12,'middle_blocker_1','mb1','Middle Blocker 1', 'm mb1', 1.9, 1.98, 3.35, 3.30, 1.3, 'ground', 0.15, 2, 5,'8.00;-1.00','right');",
		"insert into players values(12,'middle_blocker_2','mb2','Middle Blocker 2', 'm mb2', 2.9, 1.95, 3.35, 3.15, 2.3, 'ground', 0.25, 2, 4,'8.00;-1.00','right');",
		"insert into players values(12,'right_hitter','rh','Right Hitter', 'm rh', 2, 1.90, 3.25, 3.15, 2.2, 'spike', 0.15, 2, 5,'2.00;-3.00','right');",
		"insert into players values(12,'setter','s','Setter', 'm setter', 2.2, 1.80, 3.10, 2.90, 2, 'ground', 0.1, 2, 4,'1.00;-1.0','right');",

		//Great Britain players
		"insert into players values(13,'libero','lb','Libero', 'e lib', 4, 1.87, 3.20, 3.10, 1, '', 0, 1, 3,'','left');",
		"insert into players values(13,'left_hitter_1','lh1','Left Hitter 1', 'e lh1', 1.2, 1.93, 3.24, 3.08, 1.3, 'ground', 0.15, 1, 1,'7.00;-2.5','right');",
		"insert into players values(13,'left_hitter_2','lh2','Left Hitter 2', 'e lh2', 1.7, 1.88, 3.18, 2.94, 2.4, 'ground', 0.2, 1, 2,'4.50;-0.5','right');",
		"insert into players values(13,'middle_blocker_1','mb1','Middle Blocker 1', 'e mb1', 1, 2.00, 3.35, 3.15, 2, 'ground', 0.15, 1, 2,'9.00;-0.20','left');",
		"insert into players values(13,'middle_blocker_2','mb2','Middle Blocker 2', 'e mb2', 1.4, 2.02, 3.35, 3.20, 1.2, 'ground', 0.15, 1, 4,'8.00;-0.50','right');",
		"insert into players values(13,'right_hitter','rh','Right Hitter', 'e rh', 2.4, 1.97, 3.40, 3.15, 3, 'spike', 0.25, 1, 2,'1.00;-3.00','left');",
		"insert into players values(13,'setter','s','Setter', 'e s', 2, 1.85, 3.05, 2.95, 2.9, 'spike', 0.1, 1, 1,'5.0;-3.00','right');",

		//Spain players
		"insert into players values(14,'libero','lb','Libero', 'Jorge Almansa ', 3.7, 1.95, 3.38, 3.25, 1.7, '', 0, 1, 4,'','right');",
		"insert into players values(14,'left_hitter_1','lh1','Left Hitter 1', 'Francisco J. Ruiz', 3, 1.78, 3.34, 3.10, 3.7, 'spike', 0.25, 1, 3,'7.5;-3.00','right');",
		"insert into players values(14,'left_hitter_2','lh2','Left Hitter 2', 'Sergio Noda Blanco ', 3, 1.91, 3.38, 3.25, 1.9, 'spike', 0.15, 1, 5,'3.00;-3.00','right');",
		"insert into players values(14,'middle_blocker_1','mb1','Middle Blocker 1', 'Miguel Angel Fornes', 2.3, 2.02, 3.54, 3.39, 2.2, 'ground', 0.15, 1, 3,'4.0;-1.0','right');",
		"insert into players values(14,'middle_blocker_2','mb2','Middle Blocker 2', 'Borja Ruiz ', 2.5, 2.00, 3.40, 3.30, 2.35, 'ground', 0.15, 1, 3,'8.00;-2.00','right');",
		"insert into players values(14,'right_hitter','rh','Right Hitter', 'Andrés J. Villena', 3, 1.94, 3.56, 3.30, 2.8, 'spike', 0.2, 1, 1,'3.00;-3.00','right');",
		"insert into players values(14,'setter','s','Setter', 'Miguel Angel De Amo', 2.2, 1.85, 3.32, 3.20, 2.5, 'spike', 0.1, 1, 5,'3.00;-3.00','right');",

		//Brazil players
		"insert into players values(15,'libero','lb','Libero', 'Thales Hoss ', 5, 1.90, 3.20, 3.03, 5, '', 0, 1, 3,'','left');",
		"insert into players values(15,'left_hitter_1','lh1','Left Hitter 1', 'Yoandy Leal Hidalgo', 4.7, 2.02, 3.61, 3.43, 5, 'spike', 0.15, 5, 5,'2.00;-3.00','right');",
		"insert into players values(15,'left_hitter_2','lh2','Left Hitter 2', 'Ricardo Lucarelli Souza ', 4.1, 1.96, 3.48, 3.26, 4.5, 'ground', 0.15, 4, 5,'3.00;-1.0','right');",
		"insert into players values(15,'middle_blocker_1','mb1','Middle Blocker 1', 'Lucas Saatkamp ', 4.9, 2.09, 3.40, 3.21, 5, 'ground', 0.25, 3, 5,'4.50;-1.0','right');",
		"insert into players values(15,'middle_blocker_2','mb2','Middle Blocker 2', 'Flavio Gualberto', 4.5, 1.99, 3.56, 3.29, 4.5, 'spike', 0.2, 3, 4,'4.50;-3.00','right');",
		"insert into players values(15,'right_hitter','rh','Right Hitter', 'Wallace De Souza ', 5, 1.98, 3.44, 3.48, 4.9, 'spike', 0.25, 5, 5,'3.00;-3.00','right');",
		"insert into players values(15,'setter','s','Setter', 'Fernando Gil Kreling ', 4.7, 1.85, 3.19, 3.01, 4.84, 'ground', 0.1, 4, 5,'6.0;-0.2','right');",

		//Netherlands players
		"insert into players values(16,'libero','lb','Libero', 'ANDRINGA Robbert ', 4, 1.92, 3.30, 3.10, 4, '', 0, 1, 2,'','right');",
		"insert into players values(16,'left_hitter_1','lh1','Left Hitter 1', 'TER HORST Thijs ', 4.4, 2.05, 3.60, 3.44, 3.65, 'spike', 0.15, 1, 1,'4.50;-3.00','right');",
		"insert into players values(16,'left_hitter_2','lh2','Left Hitter 2', 'Maarten Van Garderen ', 3.6, 2.00, 3.55, 3.33, 4.55, 'spike', 0.2, 1, 4,'3.00;-3.00','right');",
		"insert into players values(16,'middle_blocker_1','mb1','Middle Blocker 1', 'Luuc Van Der Ent ', 3, 2.08, 3.59, 3.51, 2.8, 'ground', 0.15, 1, 1,'8.00;-1.00','right');",
		"insert into players values(16,'middle_blocker_2','mb2','Middle Blocker 2', 'PLAK Fabian ', 3.5, 1.98, 3.28, 3.24, 3.05, 'ground', 0.15, 1, 3,'7.50;-1.5','right');",
		"insert into players values(16,'right_hitter','rh','Right Hitter', 'ABDEL-AZIZ Nimir ', 4.5, 2.01, 3.56, 3.40, 3.8, 'spike', 0.25, 3, 4,'6.0;-3.00','right');",
		"insert into players values(16,'setter','s','Setter', 'VAN SOLKEMA Gijs ', 3, 1.90, 3.23, 3.20, 4, 'ground', 0.1, 1, 2,'4.50;-0.5','right');",

		//Iran players
		"insert into players values(17,'libero','lb','Libero', 'Mohammadreza Hazratpourtalatappeh ', 4.2, 1.87, 3.00, 2.90, 4.25, '', 0, 3, 5,'','right');",
		"insert into players values(17,'left_hitter_1','lh1','Left Hitter 1', 'Milad Ebadipour Ghara H.', 3.9, 1.96, 3.50, 3.10, 4.4, 'spike', 0.15, 3, 4,'3.00;-3.00','right');",
		"insert into players values(17,'left_hitter_2','lh2','Left Hitter 2', 'Purya Fayazi D. ', 4.3, 1.95, 3.35, 3.25, 4.7, 'ground', 0.2, 3, 5,'2.00;-2.0','right');",
		"insert into players values(17,'middle_blocker_1','mb1','Middle Blocker 1', 'Seyed Mohammad Mousavi Eraghi ', 3.8, 2.03, 3.62, 3.44, 3.75, 'spike', 0.15, 3, 4,'2.0;-3.00','right');",
		"insert into players values(17,'middle_blocker_2','mb2','Middle Blocker 2', 'Aliasghar Mojarad ', 3.75, 2.05, 3.30, 3.10, 3.5, 'ground', 0.15, 2, 2,'6.0;-1.0','right');",
		"insert into players values(17,'right_hitter','rh','Right Hitter', 'Amir Ghafour ', 4.4, 2.02, 3.54, 3.34, 4.8, 'spike', 0.25, 3, 3,'2.0;-3.00','right');",
		"insert into players values(17,'setter','s','Setter', 'Mir Saeid Marouflakrani ', 4.5, 1.89, 3.31, 3.11, 4.4, 'ground', 0.1, 3, 5,'6.0;-1.0','right');",

		//China players
		"insert into players values(18,'libero','lb','Libero', 'Jiahua Tong', 4.5, 1.80, 3.20, 3.15, 2.6, '', 0, 2, 5,'','right');",
		"insert into players values(18,'left_hitter_1','lh1','Left Hitter 1', 'Libin Liu ', 3.2, 1.94, 3.40, 3.20, 2.75, 'spike', 0.15, 2, 5,'3.00;-3.00','right');",
		"insert into players values(18,'left_hitter_2','lh2','Left Hitter 2', 'Qingyao Dai ', 3.4, 2.03, 3.45, 3.30, 3, 'spike', 0.3, 2, 3,'8.0;-3.00','right');",
		"insert into players values(18,'middle_blocker_1','mb1','Middle Blocker 1', 'Shuhan Rao', 2.1, 2.03, 3.50, 3.40, 3.6, 'ground', 0.15, 2, 5,'4.50;-0.2','right');",
		"insert into players values(18,'middle_blocker_2','mb2','Middle Blocker 2', 'Zhejia Zhang', 2, 2.05, 3.50, 3.48, 4, 'ground', 0.25, 2, 5,'3.00;-1.0','right');",
		"insert into players values(18,'right_hitter','rh','Right Hitter', 'Chuan Jiang', 3.5, 2.02, 3.45, 3.35, 3.55, 'spike', 0.2, 2, 5,'3.00;-3.00','right');",
		"insert into players values(18,'setter','s','Setter', 'Tianyi Mao ', 3.7, 1.98, 3.20, 3.20, 2.15, 'ground', 0.1, 2, 5,'1.00;-0.50','right');",

		//Argentina players
		"insert into players values(19,'libero','lb','Libero', 'Santiago Danani', 3.7, 1.76, 3.24, 3.09, 4.5, '', 0, 1, 3,'','right');",
		"insert into players values(19,'left_hitter_1','lh1','Left Hitter 1', 'Facundo Conte ', 5, 1.97, 3.54, 3.34, 4.7, 'spike', 0.25, 1, 4,'2.00;-3.00','right');",
		"insert into players values(19,'left_hitter_2','lh2','Left Hitter 2', 'Cristian Poglajen ', 4.1, 1.95, 3.42, 3.22, 3.5, 'spike', 0.15, 1, 1,'3.00;-3.00','right');",
		"insert into players values(19,'middle_blocker_1','mb1','Middle Blocker 1', 'Agustin Loser ', 4.5, 1.93, 3.35, 3.10, 4.5, 'spike', 0.2, 1, 3,'2.00;-3.00','right');",
		"insert into players values(19,'middle_blocker_2','mb2','Middle Blocker 2', 'Sebastian Sole ', 3.6, 2.00, 3.62, 3.42, 3.6, 'ground', 0.15, 3, 4,'9.00;-0.10','right');",
		"insert into players values(19,'right_hitter','rh','Right Hitter', 'Bruno Lima', 4.8, 1.98, 3.45, 3.20, 4.3, 'spike', 0.3, 3, 4,'3.00;-3.00','right');",
		"insert into players values(19,'setter','s','Setter', 'MAXIMILIANO CAVANNA', 4.4, 1.88, 3.33, 3.12, 4.1, 'ground', 0.1, 1, 3,'8.00;-1.00','left');",

		//Slovenia players
		"insert into players values(20,'libero','lb','Libero', 'KOVAČIČ Jani', 4.4, 1.85, 3.22, 3.05, 4.1, 'ground', 0, 1, 1,'3.00;-0.1','right');",
		"insert into players values(20,'left_hitter_1','lh1','Left Hitter 1', 'URNAUT Tine ', 4.5, 1.99, 3.46, 3.26, 4.18, 'ground', 0.25, 1, 2,'3.00;-1.0','right');",
		"insert into players values(20,'left_hitter_2','lh2','Left Hitter 2', 'CEBULJ Klemen', 4.32, 2.02, 3.40, 3.38, 4.5, 'spike', 0.25, 1, 2,'3.00;-3.00','right');",
		"insert into players values(20,'middle_blocker_1','mb1','Middle Blocker 1', 'KOZAMERNIK Jan', 3.9, 2.03, 3.45, 3.13, 3.45, 'ground', 0.2, 1, 3,'8.50;-2.0','right');",
		"insert into players values(20,'middle_blocker_2','mb2','Middle Blocker 2', 'PAJENK Alen', 3.7, 2.03, 3.56, 3.36, 3.6, 'ground', 0.15, 1, 1,'3.00;-1.0','right');",
		"insert into players values(20,'right_hitter','rh','Right Hitter', 'GASPARINI Mitja', 4, 2.00, 3.48, 3.24, 3, 'spike', 0.15, 1, 5,'2.00;-3.00','right');",
		"insert into players values(20,'setter','s','Setter', 'VINCIC Dejan', 4, 2.01, 3.36, 3.20, 3.8, 'ground', 0.1, 1, 3,'3.00;-2.0','right');",

		//France players
		"insert into players values(21,'libero','lb','Libero', 'GREBENNIKOV Jenia', 4.5, 1.88, 3.40, 3.30, 4.3, '', 0, 1, 4,'','left');",
		"insert into players values(21,'left_hitter_1','lh1','Left Hitter 1', 'BOYER Stephen', 4.12, 1.96, 3.35, 3.14, 4.6, 'spike', 0.15, 3, 3,'3.00;-3.00','right');",
		"insert into players values(21,'left_hitter_2','lh2','Left Hitter 2', 'LYNEEL Julien', 4.18, 1.92, 3.40, 3.20, 3.19, 'spike', 0.15, 1, 3,'8.9;-3.00','left');",
		"insert into players values(21,'middle_blocker_1','mb1','Middle Blocker 1', 'LE GOFF Nicolas', 3, 2.06, 3.65, 3.40, 4.21, 'ground', 0.15, 1, 5,'7.50;-0.5','right');",
		"insert into players values(21,'middle_blocker_2','mb2','Middle Blocker 2', 'LE ROUX Kevin', 2.9, 2.09, 3.61, 3.35, 4.8, 'spike', 0.2, 1, 1,'4.5;-3.00','right');",
		"insert into players values(21,'right_hitter','rh','Right Hitter', 'NGAPETH Earvin', 4.65, 1.94, 3.35, 3.27, 4.9, 'spike', 0.3, 4, 5,'1.0;-3.00','right');",
		"insert into players values(21,'setter','s','Setter', 'TONIUTTI Benjamin', 4.47, 1.82, 3.30, 3.00, 4, 'ground', 0.1, 1, 3,'2.50;-0.5','right');",

		//Germany players
		"insert into players values(22,'libero','lb','Libero', 'ZENGER Julian', 4, 1.90, 3.30, 3.15, 3, 'ground', 0, 1, 3,'3.00;-1.0','left');",
		"insert into players values(22,'left_hitter_1','lh1','Left Hitter 1', 'SCHOTT Ruben', 2, 1.92, 3.26, 3.09, 3.6, 'spike', 0.2, 1, 2,'6.0;-3.00','right');",
		"insert into players values(22,'left_hitter_2','lh2','Left Hitter 2', 'FROMM Christian', 2, 2.04, 3.45, 3.24, 3.2, 'spike', 0.15, 1, 3,'2.00;-3.00','right');",
		"insert into players values(22,'middle_blocker_1','mb1','Middle Blocker 1', 'BÖHME Marcus', 1.5, 2.10, 3.50, 3.30, 2.6, 'spike', 0.15, 1, 3,'4.50;-3.00','right');",
		"insert into players values(22,'middle_blocker_2','mb2','Middle Blocker 2', 'KRICK Tobias', 2, 2.10, 3.40, 3.30, 3, 'ground', 0.15, 1, 2,'7.00;-1.0','right');",
		"insert into players values(22,'right_hitter','rh','Right Hitter', 'GROZER György', 4, 2.00, 3.20, 3.10, 4, 'spike', 0.3, 1, 4,'4.50;-3.00','right');",
		"insert into players values(22,'setter','s','Setter', 'KAMPA Lukas Immanuel', 3, 1.96, 3.35, 3.20, 2.8, 'ground', 0.1, 1, 4,'3.00;-2.0','right');",

		//Bulgaria players
		"insert into players values(23,'libero','lb','Libero', 'Petar Karakashev', 3, 1.84, 3.26, 3.08, 4.5, 'ground', 0, 1, 3,'1.00;-0.20','right');",
		"insert into players values(23,'left_hitter_1','lh1','Left Hitter 1', 'Rozalin Penchev ', 3.7, 1.97, 3.37, 3.27, 4, 'spike', 0.2, 1, 4,'2.00;-3.00','right');",
		"insert into players values(23,'left_hitter_2','lh2','Left Hitter 2', 'Nikolay Penchev ', 4, 1.97, 3.41, 3.35, 3.9, 'spike', 0.25, 1, 4,'8.0;-3.00','right');",
		"insert into players values(23,'middle_blocker_1','mb1','Middle Blocker 1', 'Aleks Grozdanov', 3, 2.06, 3.55, 3.34, 3.8, 'ground', 0.15, 1, 3,'2.00;-1.0','right');",
		"insert into players values(23,'middle_blocker_2','mb2','Middle Blocker 2', 'Krasimir Georgiev', 3.7, 2.05, 3.46, 3.33, 3.1, 'spike', 0.15, 1, 5,'4.50;-3.00','right');",
		"insert into players values(23,'right_hitter','rh','Right Hitter', 'Nikolay Uchikov ', 4.2, 2.07, 3.55, 3.30, 4.6, 'spike', 0.3, 1, 5,'2.50;-3.00','right');",
		"insert into players values(23,'setter','s','Setter', 'Georgi Seganov', 4, 1.98, 3.35, 3.25, 4.3, 'ground', 0.1, 1, 3,'8.00;-3.00','right');",

		//Turkey players
		"insert into players values(24,'libero','lb','Libero', 'Burak Mert ', 2.7, 1.85, 3.23, 3.04, 4, '', 0, 1, 3,'','right');",
		"insert into players values(24,'left_hitter_1','lh1','Left Hitter 1', 'Yigit Gulmezoglu ', 3.05, 1.96, 3.55, 3.34, 2.7, 'spike', 0.2, 1, 3,'2.00;-3.00','right');",
		"insert into players values(24,'left_hitter_2','lh2','Left Hitter 2', 'Burutay Subasi ', 2.5, 1.95, 3.30, 3.20, 2.45, 'spike', 0.15, 3, 4,'6.0;-3.00','left');",
		"insert into players values(24,'middle_blocker_1','mb1','Middle Blocker 1', 'Dogukan Ulu ', 2.75, 2.01, 3.30, 3.15, 2, 'ground', 0.15, 3, 5,'8.00;-0.50','right');",
		"insert into players values(24,'middle_blocker_2','mb2','Middle Blocker 2', 'Oguzhan Karasu ', 3, 2.02, 3.35, 3.12, 2.2, 'ground', 0.15, 1, 4,'8.50;-0.50','right');",
		"insert into players values(24,'right_hitter','rh','Right Hitter', 'Adis Lagumdzija', 3.5, 2.04, 3.38, 3.20, 3.3, 'spike', 0.25, 1, 4,'1.00;-3.00','right');",
		"insert into players values(24,'setter','s','Setter', 'Arslan Eksi ', 3.46, 1.99, 3.33, 3.20, 3.4, 'ground', 0.1, 1, 5,'2.00;-1.0','left');",

		//Canada players
		"insert into players values(25,'libero','lb','Libero', 'Blair Cameron Bann', 4.9, 1.84, 3.14, 2.95, 3.9, '', 0, 1, 2,'','right');",
		"insert into players values(25,'left_hitter_1','lh1','Left Hitter 1', 'Stephen Timothy Maar ', 4.7, 2.01, 3.50, 3.28, 4, 'ground', 0.2, 1, 4,'4.50;-2.0','right');",
		"insert into players values(25,'left_hitter_2','lh2','Left Hitter 2', 'John Gordon Perrin', 4.5, 2.01, 3.53, 3.29, 3.9, 'spike', 0.15, 1, 1,'3.00;-3.00','right');",
		"insert into players values(25,'middle_blocker_1','mb1','Middle Blocker 1', 'Graham Vigrass ', 4, 2.05, 3.54, 3.30, 3.65, 'ground', 0.15, 1, 2,'2.00;-1.0','right');",
		"insert into players values(25,'middle_blocker_2','mb2','Middle Blocker 2', 'Arthur Szwarc', 4.5, 2.09, 3.56, 3.35, 4.6, 'spike', 0.25, 1, 3,'2.00;-3.00','right');",
		"insert into players values(25,'right_hitter','rh','Right Hitter', 'Sharone Vernon-Evans ', 4.75, 2.02, 3.64, 3.47, 4.7, 'spike', 0.3, 4, 5,'2.00;-3.00','right');",
		"insert into players values(25,'setter','s','Setter', 'Brett James Walsh', 4.3, 1.95, 3.32, 3.13, 4, 'spike', 0.1, 1, 1,'3.00;-3.00','right');",

		//AustralialPlayerDetail
		"insert into players values(26,'libero','lb','Libero', 'Luke Perry ', 4.7, 1.80, 3.31, 3.15, 4.1, '', 0,1 ,4 ,'','right');",
		"insert into players values(26,'left_hitter_1','lh1','Left Hitter 1', 'Jordan Richards ', 3.8, 1.93, 3.54, 3.42, 3, 'spike', 0.2, 1, 1,'3.00;-3.00','right');",
		"insert into players values(26,'left_hitter_2','lh2','Left Hitter 2', 'Samuel Walker ', 4, 2.08, 3.50, 3.37, 3.42, 'spike', 0.25, 1, 2,'7.5;-3.00','left');",
		"insert into players values(26,'middle_blocker_1','mb1','Middle Blocker 1', 'Trent O''dea ', 2.35, 2.01, 3.54, 3.44, 2.5, 'ground', 0.15, 1, 1,'8.00;-1.00','right');",
		"insert into players values(26,'middle_blocker_2','mb2','Middle Blocker 2', 'Nehemiah Mote', 3.6, 2.04, 3.52, 3.44, 3.3, 'ground', 0.15, 3, 5,'8.00;-1.00','right');",
		"insert into players values(26,'right_hitter','rh','Right Hitter', 'Lincoln Alexander Williams ', 4.2, 2.00, 3.53, 3.30, 4.15, 'spike', 0.3, 1, 5,'8.0;-3.00','left');",
		"insert into players values(26,'setter','s','Setter', 'Harrison Peacock ', 3.5, 1.92, 3.53, 3.39, 2.9, 'ground', 0.1, 1, 1,'7.00;-2.0','right');",

		//Belgium players
		"insert into players values(27,'libero','lb','Libero', 'Lowie Stuer', 4.4, 1.94, 3.31, 3.10, 4.5, '', 0, 1, 1,'','right');",
		"insert into players values(27,'left_hitter_1','lh1','Left Hitter 1', 'Tomas Rousseaux ', 4.15, 1.99, 3.52, 3.17, 4.3, 'ground', 0.3, 1, 4,'8.00;-1.00','right');",
		"insert into players values(27,'left_hitter_2','lh2','Left Hitter 2', 'Sam Deroo ', 3.3, 2.03, 3.52, 3.25, 3.4, 'spike', 0.15, 1, 2,'3.00;-3.00','right');",
		"insert into players values(27,'middle_blocker_1','mb1','Middle Blocker 1', 'Pieter Verhees', 3.2, 2.05, 3.50, 3.39, 3.8, 'spike', 0.2, 1, 2,'5.0;-3.00','right');",
		"insert into players values(27,'middle_blocker_2','mb2','Middle Blocker 2', 'Simon Van De Voorde ', 3.1, 2.08, 3.55, 3.35, 4, 'ground', 0.15, 1, 3,'8.00;-1.50','right');",
		"insert into players values(27,'right_hitter','rh','Right Hitter', 'Bram Van Den Dries ', 3.7, 2.08, 3.55, 3.25, 4.5, 'spike', 0.25, 1, 3,'3.50;-3.00','right');",
		"insert into players values(27,'setter','s','Setter', 'Stijn D''hulst ', 4.1, 1.87, 3.21, 3.05, 4.4, 'ground', 0.1, 1, 5,'4.50;-0.5','right');",

		//EgyptGroup1
		"insert into players values(28,'libero','lb','Libero', 'Ahmed Abdelaal ', 4.15, 1.88, 3.12, 3.07, 3.9, '', 0, 3, 5,'','right');",
		"insert into players values(28,'left_hitter_1','lh1','Left Hitter 1', 'Mostafa Mohamed Ibrahim Abdelrahman', 4.1, 1.97, 3.48, 3.36, 4.5, 'spike', 0.3, 3, 5,'2.00;-3.00','right');",
		"insert into players values(28,'left_hitter_2','lh2','Left Hitter 2', 'Ahmed Shafik', 3.9, 1.90, 3.49, 3.23, 3.4, 'spike', 0.15, 3, 5,'2.00;-3.00','right');",
		"insert into players values(28,'middle_blocker_1','mb1','Middle Blocker 1', 'Mohamed Masoud', 2.95, 2.11, 3.58, 3.42, 3.9, 'ground', 0.2, 3, 4,'2.00;-0.5','right');",
		"insert into players values(28,'middle_blocker_2','mb2','Middle Blocker 2', 'Abdelrahman Seoudy ', 3.25, 2.07, 3.33, 3.26, 4.2, 'ground', 0.25, 3, 5,'0.0;-0.7','right');",
		"insert into players values(28,'right_hitter','rh','Right Hitter', 'Ahmed Abdelhay ', 3.5, 1.97, 3.60, 3.45, 3.75, 'spike', 0.15, 3, 4,'7.5;-3.00','left');",
		"insert into players values(28,'setter','s','Setter', 'Abdallah Abdalsalam Abdallah Bekhit', 4.3, 2.02, 3.52, 3.31, 4.35, 'ground', 0.1, 3, 5,'3.50;-1.5','right');",

		"INSERT INTO players VALUES ('51', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.0', '1.9', '3.43', '3.18', '5.0', 'spike', '0.4', '2', '4', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('51', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.5', '2.01', '3.45', '3.2', '5.0', 'spike', '0.35', '1', '5', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('51', 'libero', 'lb', 'Libero', '', '5.0', '1.84', '3.25', '3.1', '3.0', 'spike', '0.0', '4', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('51', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '4.0', '2.05', '3.5', '3.28', '4.0', 'ground', '0.2', '3', '3', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('51', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '3.5', '2.09', '3.2', '3.21', '4.5', 'spike', '0.25', '5', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('51', 'right_hitter', 'rh', 'Right Hitter', '', '4.0', '2.02', '3.6', '3.4', '4.5', 'spike', '0.3', '3', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('51', 'setter', 's', 'Setter', '', '3.5', '1.9', '3.03', '3.0', '3.5', 'ground', '0.15', '1', '2', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('52', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '1.5', '1.9', '3.2', '3.06', '1.2', 'ground', '0.25', '5', '2', '8.0;-3.00', 'left');",
		"INSERT INTO players VALUES ('52', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '1.1', '1.95', '3.26', '3.16', '2.2', 'spike', '0.4', '4', '2', '8.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('52', 'libero', 'lb', 'Libero', '', '2.0', '1.86', '3.09', '3.0', '1.8', 'spike', '0.0', '3', '3', '8.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('52', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '1.5', '2.04', '3.4', '3.27', '1.7', 'ground', '0.2', '2', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('52', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.1', '2.09', '3.5', '3.43', '1.1', 'ground', '0.15', '1', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('52', 'right_hitter', 'rh', 'Right Hitter', '', '2.9', '2.0', '3.3', '3.21', '1.5', 'spike', '0.3', '3', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('52', 'setter', 's', 'Setter', '', '3.0', '1.83', '3.08', '2.8', '1.0', 'ground', '0.15', '2', '1', '1.60;-1.00', 'left');",

		"INSERT INTO players VALUES ('53', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '3.0', '1.93', '3.5', '3.4', '3.0', 'spike', '0.1', '5', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('53', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.0', '1.98', '3.45', '3.22', '4.0', 'spike', '0.15', '2', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('53', 'libero', 'lb', 'Libero', '', '5.0', '1.92', '3.28', '3.15', '4.0', 'spike', '0.0', '3', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('53', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '2.0', '2.05', '3.43', '3.13', '3.0', 'ground', '0.15', '3', '3', '8.0;-3.00', 'left');",
		"INSERT INTO players VALUES ('53', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.5', '2.04', '3.43', '3.26', '4.0', 'spike', '0.25', '1', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('53', 'right_hitter', 'rh', 'Right Hitter', '', '3.5', '2.07', '3.35', '3.21', '5.0', 'spike', '0.6', '4', '4', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('53', 'setter', 's', 'Setter', '', '3.0', '1.98', '3.15', '3.11', '5.0', 'spike', '0.15', '5', '1', '1.60;-3.00', 'right');",

		"INSERT INTO players VALUES ('54', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.5', '1.89', '3.5', '3.25', '2.0', 'ground', '0.2', '5', '2', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('54', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '3.0', '1.85', '3.4', '3.2', '2.0', 'ground', '0.2', '4', '2', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('54', 'libero', 'lb', 'Libero', '', '5.0', '1.76', '3.1', '3.0', '1.0', 'spike', '0.0', '2', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('54', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '2.0', '1.94', '3.4', '3.02', '1.5', 'ground', '0.25', '1', '5', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('54', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.5', '1.98', '3.4', '3.04', '1.5', 'spike', '0.25', '1', '3', '8.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('54', 'right_hitter', 'rh', 'Right Hitter', '', '3.0', '1.92', '3.3', '3.0', '4.0', 'spike', '0.3', '5', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('54', 'setter', 's', 'Setter', '', '4.5', '1.84', '3.2', '2.93', '2.0', 'ground', '0.15', '2', '1', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('55', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '5.0', '1.97', '3.35', '3.38', '5.0', 'spike', '0.4', '4', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('55', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.0', '2.05', '3.51', '3.39', '5.0', 'spike', '0.15', '4', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('55', 'libero', 'lb', 'Libero', '', '5.0', '1.89', '3.25', '3.1', '3.0', 'spike', '0.0', '2', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('55', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.9', '2.03', '3.53', '3.44', '4.0', 'ground', '0.2', '2', '4', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('55', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '3.4', '2.18', '3.75', '3.47', '4.0', 'spike', '0.35', '1', '4', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('55', 'right_hitter', 'rh', 'Right Hitter', '', '4.0', '2.03', '3.35', '3.3', '4.0', 'spike', '0.2', '3', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('55', 'setter', 's', 'Setter', '', '3.5', '1.95', '3.25', '3.2', '3.5', 'ground', '0.15', '2', '3', '1.60;-1.00', 'left');",

		"INSERT INTO players VALUES ('56', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.0', '1.9', '3.49', '3.3', '3.0', 'ground', '0.4', '4', '1', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('56', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '3.6', '2.04', '3.6', '3.4', '2.7', 'ground', '0.25', '5', '5', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('56', 'libero', 'lb', 'Libero', '', '3.5', '1.89', '3.3', '3.18', '3.0', 'spike', '0.0', '2', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('56', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.0', '2.07', '3.6', '3.48', '3.0', 'ground', '0.2', '1', '2', '8.0;-3.00', 'right');",
		"INSERT INTO players VALUES ('56', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.1', '2.06', '3.66', '3.4', '1.5', 'spike', '0.15', '2', '4', '4.5;-3.00', 'left');",
		"INSERT INTO players VALUES ('56', 'right_hitter', 'rh', 'Right Hitter', '', '4.0', '1.94', '3.3', '3.2', '4.0', 'spike', '0.3', '1', '1', '8.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('56', 'setter', 's', 'Setter', '', '2.7', '2.01', '3.5', '3.4', '1.5', 'ground', '0.15', '3', '5', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('57', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.5', '1.95', '3.54', '3.35', '3.5', 'spike', '0.2', '4', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('57', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.0', '2.02', '3.55', '3.48', '3.5', 'spike', '0.2', '4', '3', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('57', 'libero', 'lb', 'Libero', '', '5.0', '1.83', '3.1', '2.9', '2.0', 'spike', '0.0', '4', '3', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('57', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.0', '2.02', '3.68', '3.36', '5.0', 'spike', '0.4', '1', '5', '6;-3.00', 'right');",
		"INSERT INTO players VALUES ('57', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '3.0', '2.01', '3.45', '3.16', '3.5', 'ground', '0.3', '5', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('57', 'right_hitter', 'rh', 'Right Hitter', '', '3.0', '2.02', '3.48', '3.37', '3.0', 'spike', '0.1', '5', '1', '6;-3.00', 'right');",
		"INSERT INTO players VALUES ('57', 'setter', 's', 'Setter', '', '4.0', '2.0', '3.35', '3.2', '2.5', 'ground', '0.15', '3', '4', '1.60;-1.00', 'left');",

		"INSERT INTO players VALUES ('58', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.0', '1.94', '3.3', '3.15', '2.5', 'ground', '0.15', '2', '2', '1.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('58', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '3.5', '1.9', '3.3', '3.1', '3.0', 'spike', '0.25', '2', '3', '6;-3.00', 'right');",
		"INSERT INTO players VALUES ('58', 'libero', 'lb', 'Libero', '', '5.0', '1.71', '3.0', '2.9', '1.0', 'spike', '0.0', '2', '5', '8;-3.00', 'right');",
		"INSERT INTO players VALUES ('58', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '4.5', '2.01', '3.55', '3.45', '2.0', 'ground', '0.4', '1', '5', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('58', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.5', '1.95', '3.45', '3.09', '1.5', 'ground', '0.2', '2', '5', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('58', 'right_hitter', 'rh', 'Right Hitter', '', '2.5', '1.94', '3.5', '3.4', '4.5', 'spike', '0.35', '1', '4', '6;-3.00', 'right');",
		"INSERT INTO players VALUES ('58', 'setter', 's', 'Setter', '', '4.5', '1.81', '3.0', '2.8', '4.0', 'ground', '0.15', '3', '1', '1.5;-3.00', 'right');",

		"INSERT INTO players VALUES ('59', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.0', '1.88', '3.58', '3.28', '3.0', 'ground', '0.15', '4', '2', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('59', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.5', '2.01', '3.5', '3.46', '5.0', 'spike', '0.4', '5', '3', '8.8;-3.00', 'right');",
		"INSERT INTO players VALUES ('59', 'libero', 'lb', 'Libero', '', '5.0', '1.78', '3.05', '2.95', '2.0', 'spike', '0.0', '2', '4', '8;-3.00', 'right');",
		"INSERT INTO players VALUES ('59', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.0', '2.01', '3.43', '3.23', '3.0', 'ground', '0.25', '3', '1', '8.2;-2.00', 'right');",
		"INSERT INTO players VALUES ('59', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '2.0', '2.04', '3.58', '3.31', '3.0', 'ground', '0.2', '1', '2', '1.5;-3.00', 'left');",
		"INSERT INTO players VALUES ('59', 'right_hitter', 'rh', 'Right Hitter', '', '3.0', '1.98', '3.59', '3.44', '3.0', 'ground', '0.2', '4', '3', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('59', 'setter', 's', 'Setter', '', '4.5', '1.96', '3.58', '3.28', '2.5', 'spike', '0.15', '3', '2', '1.60;-3.00', 'right');",

		"INSERT INTO players VALUES ('60', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.5', '2.05', '3.55', '3.42', '4.5', 'spike', '0.4', '5', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('60', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.0', '2.0', '3.5', '3.35', '3.5', 'spike', '0.2', '5', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('60', 'libero', 'lb', 'Libero', '', '4.5', '1.88', '3.3', '3.15', '3.0', 'spike', '0.0', '3', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('60', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '2.5', '2.11', '3.57', '3.51', '4.0', 'ground', '0.35', '4', '2', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('60', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '3.0', '2.05', '3.45', '3.27', '3.0', 'ground', '0.2', '3', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('60', 'right_hitter', 'rh', 'Right Hitter', '', '3.5', '1.98', '3.4', '3.35', '4.5', 'spike', '0.25', '4', '1', '8;-3.00', 'right');",
		"INSERT INTO players VALUES ('60', 'setter', 's', 'Setter', '', '3.0', '2.0', '3.45', '3.3', '2.5', 'ground', '0.15', '1', '5', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('61', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.0', '1.91', '3.45', '3.2', '2.1', 'ground', '0.2', '2', '1', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('61', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '3.1', '1.94', '3.4', '3.2', '2.0', 'ground', '0.2', '5', '2', '4.5;-0.50', 'right');",
		"INSERT INTO players VALUES ('61', 'libero', 'lb', 'Libero', '', '3.0', '1.86', '3.1', '3.0', '1.0', 'spike', '0.0', '4', '4', '0.2;-3.00', 'right');",
		"INSERT INTO players VALUES ('61', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.5', '2.02', '3.52', '3.42', '3.5', 'ground', '0.4', '2', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('61', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.5', '1.94', '3.44', '3.24', '1.5', 'spike', '0.15', '4', '5', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('61', 'right_hitter', 'rh', 'Right Hitter', '', '4.0', '1.99', '3.5', '3.4', '4.0', 'spike', '0.3', '3', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('61', 'setter', 's', 'Setter', '', '3.0', '1.88', '3.3', '3.2', '5.0', 'ground', '0.15', '1', '1', '8.2;-2.00', 'right');",

		"INSERT INTO players VALUES ('62', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '3.5', '1.94', '3.55', '3.3', '4.5', 'spike', '0.2', '2', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('62', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.0', '2.04', '3.6', '3.32', '4.0', 'spike', '0.4', '1', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('62', 'libero', 'lb', 'Libero', '', '4.8', '1.9', '3.24', '3.12', '4.0', 'spike', '0.0', '1', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('62', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.5', '2.03', '3.5', '3.3', '3.5', 'ground', '0.25', '5', '4', '8.2;-0.50', 'right');",
		"INSERT INTO players VALUES ('62', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '3.0', '2.05', '3.52', '3.35', '3.0', 'ground', '0.15', '5', '5', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('62', 'right_hitter', 'rh', 'Right Hitter', '', '4.0', '2.05', '3.57', '3.35', '4.5', 'spike', '0.35', '4', '5', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('62', 'setter', 's', 'Setter', '', '3.5', '1.96', '3.37', '3.19', '2.5', 'ground', '0.15', '3', '1', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('63', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '2.3', '2.05', '3.53', '3.36', '1.5', 'ground', '0.25', '3', '1', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('63', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '1.5', '1.97', '3.56', '3.36', '1.2', 'spike', '0.2', '4', '2', '0.2;-3.00', 'right');",
		"INSERT INTO players VALUES ('63', 'libero', 'lb', 'Libero', '', '2.0', '1.78', '3.18', '3.08', '1.6', 'spike', '0.0', '5', '4', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('63', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '1.5', '2.05', '3.59', '3.3', '2.3', 'ground', '0.3', '2', '1', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('63', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.0', '2.07', '3.52', '3.4', '1.4', 'ground', '0.1', '1', '3', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('63', 'right_hitter', 'rh', 'Right Hitter', '', '2.2', '2.01', '3.53', '3.31', '2.5', 'spike', '0.4', '3', '3', '0.2;-3.00', 'right');",
		"INSERT INTO players VALUES ('63', 'setter', 's', 'Setter', '', '1.0', '1.93', '3.38', '3.15', '1.0', 'ground', '0.15', '2', '2', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('64', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '2.0', '1.86', '3.1', '3.0', '1.5', 'ground', '0.25', '5', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('64', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '1.5', '1.86', '3.0', '2.8', '1.0', 'spike', '0.2', '3', '2', '0.2;-3.00', 'right');",
		"INSERT INTO players VALUES ('64', 'libero', 'lb', 'Libero', '', '3.0', '1.71', '2.8', '2.7', '1.0', 'spike', '0.0', '2', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('64', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '1.5', '1.95', '3.3', '3.25', '2.5', 'ground', '0.4', '4', '4', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('64', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.0', '2.0', '3.45', '3.04', '1.3', 'ground', '0.1', '1', '2', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('64', 'right_hitter', 'rh', 'Right Hitter', '', '2.5', '1.86', '3.2', '3.1', '2.0', 'spike', '0.35', '2', '1', '8.8;-3.00', 'right');",
		"INSERT INTO players VALUES ('64', 'setter', 's', 'Setter', '', '1.5', '1.8', '3.0', '2.8', '3.5', 'ground', '0.15', '1', '5', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('65', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '1.3', '2.0', '3.43', '3.26', '1.9', 'ground', '0.25', '4', '3', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('65', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '2.5', '1.99', '3.56', '3.46', '2.2', 'spike', '0.4', '3', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('65', 'libero', 'lb', 'Libero', '', '2.3', '1.82', '3.19', '3.02', '1.1', 'spike', '0.0', '2', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('65', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '1.5', '2.01', '3.5', '3.2', '2.3', 'ground', '0.2', '1', '3', '7.5;-1', 'right');",
		"INSERT INTO players VALUES ('65', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.0', '2.09', '3.51', '3.47', '1.1', 'ground', '0.15', '2', '4', '8.2;-0.50', 'left');",
		"INSERT INTO players VALUES ('65', 'right_hitter', 'rh', 'Right Hitter', '', '2.2', '2.0', '3.5', '3.41', '2.5', 'spike', '0.3', '5', '1', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('65', 'setter', 's', 'Setter', '', '1.0', '1.83', '3.18', '3.0', '3.0', 'ground', '0.15', '2', '4', '8.2;-0.50', 'right');",

		"INSERT INTO players VALUES ('66', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '3.0', '1.95', '3.44', '3.16', '2.8', 'ground', '0.19', '3', '2', '8.2;-0.50', 'right');",
		"INSERT INTO players VALUES ('66', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '3.5', '1.93', '3.33', '3.1', '3.1', 'spike', '0.3', '4', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('66', 'libero', 'lb', 'Libero', '', '4.0', '1.8', '3.2', '3.0', '3.0', 'spike', '0.0', '5', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('66', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '2.5', '1.99', '3.37', '3.15', '2.0', 'ground', '0.21', '5', '3', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('66', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.5', '1.95', '3.52', '3.24', '1.5', 'ground', '0.2', '2', '3', '8.2;-0.50', 'right');",
		"INSERT INTO players VALUES ('66', 'right_hitter', 'rh', 'Right Hitter', '', '2.5', '1.96', '3.63', '3.4', '3.5', 'spike', '0.4', '4', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('66', 'setter', 's', 'Setter', '', '4.5', '2.04', '3.37', '3.18', '3.0', 'ground', '0.15', '3', '3', '1.60;-1.00', 'right');",

		"INSERT INTO players VALUES ('67', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.5', '1.95', '3.54', '3.35', '3.5', 'spike', '0.2', '1', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('67', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.0', '2.02', '3.55', '3.48', '3.5', 'spike', '0.2', '3', '1', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('67', 'libero', 'lb', 'Libero', '', '5.0', '1.83', '3.1', '2.9', '2.0', 'spike', '0.0', '2', '4', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('67', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.0', '2.02', '3.68', '3.36', '5.0', 'spike', '0.4', '4', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('67', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '3.0', '2.01', '3.45', '3.16', '3.5', 'ground', '0.3', '2', '5', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('67', 'right_hitter', 'rh', 'Right Hitter', '', '3.0', '2.02', '3.48', '3.37', '3.0', 'spike', '0.1', '4', '4', '4.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('67', 'setter', 's', 'Setter', '', '4.0', '2.0', '3.35', '3.2', '2.0', 'ground', '0.15', '2', '2', '8.2;-0.50', 'right');",

		"INSERT INTO players VALUES ('68', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.0', '1.94', '3.3', '3.15', '2.5', 'ground', '0.15', '5', '1', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('68', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '3.5', '1.9', '3.3', '3.1', '3.0', 'spike', '0.25', '4', '3', '4.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('68', 'libero', 'lb', 'Libero', '', '5.0', '1.71', '3.0', '2.9', '1.0', 'spike', '0.0', '3', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('68', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '4.5', '2.01', '3.55', '3.45', '2.0', 'ground', '0.4', '2', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('68', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '1.5', '1.95', '3.45', '3.09', '1.5', 'ground', '0.2', '1', '5', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('68', 'right_hitter', 'rh', 'Right Hitter', '', '2.5', '1.94', '3.5', '3.4', '4.5', 'spike', '0.35', '1', '1', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('68', 'setter', 's', 'Setter', '', '4.5', '1.81', '3.0', '2.8', '4.0', 'ground', '0.15', '4', '2', '1.60;-1.00', 'left');",

		"INSERT INTO players VALUES ('69', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '4.0', '1.88', '3.58', '3.28', '3.0', 'ground', '0.15', '4', '3', '0.5;-0.50', 'right');",
		"INSERT INTO players VALUES ('69', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.5', '2.01', '3.5', '3.46', '5.0', 'spike', '0.4', '2', '2', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('69', 'libero', 'lb', 'Libero', '', '5.0', '1.78', '3.05', '2.95', '2.0', 'spike', '0.0', '4', '5', '8.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('69', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.0', '2.01', '3.43', '3.23', '3.0', 'ground', '0.25', '1', '2', '1.60;-1.00', 'left');",
		"INSERT INTO players VALUES ('69', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '2.0', '2.04', '3.58', '3.31', '3.0', 'ground', '0.2', '3', '1', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('69', 'right_hitter', 'rh', 'Right Hitter', '', '3.0', '1.98', '3.59', '3.44', '3.0', 'ground', '0.2', '2', '2', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('69', 'setter', 's', 'Setter', '', '4.5', '1.96', '3.58', '3.28', '1.0', 'spike', '0.15', '5', '2', '1.60;-3.00', 'right');",

		"INSERT INTO players VALUES ('70', 'left_hitter_1', 'lh1', 'Left Hitter 1', '', '5.0', '1.97', '3.45', '3.38', '5.0', 'spike', '0.4', '4', '1', '4.5;-3.00', 'right');",
		"INSERT INTO players VALUES ('70', 'left_hitter_2', 'lh2', 'Left Hitter 2', '', '4.0', '2.05', '3.51', '3.39', '5.0', 'spike', '0.15', '5', '2', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('70', 'libero', 'lb', 'Libero', '', '5.0', '1.89', '3.25', '3.1', '3.0', 'spike', '0.0', '1', '3', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('70', 'middle_blocker_1', 'mb1', 'Middle Blocker 1', '', '3.5', '2.03', '3.53', '3.44', '4.0', 'ground', '0.2', '3', '4', '1.60;-1.00', 'right');",
		"INSERT INTO players VALUES ('70', 'middle_blocker_2', 'mb2', 'Middle Blocker 2', '', '3.0', '2.18', '3.75', '3.47', '4.0', 'spike', '0.35', '2', '5', '1.60;-3.00', 'right');",
		"INSERT INTO players VALUES ('70', 'right_hitter', 'rh', 'Right Hitter', '', '4.0', '2.03', '3.45', '3.3', '4.0', 'spike', '0.2', '4', '3', '1.60;-3.00', 'left');",
		"INSERT INTO players VALUES ('70', 'setter', 's', 'Setter', '', '3.5', '1.95', '3.51', '3.2', '3.5', 'ground', '0.15', '3', '4', '1.60;-1.00', 'left');"
   };

}

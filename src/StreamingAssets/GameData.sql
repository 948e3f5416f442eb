-- The daily mission targets: id is the DAILY_MISSION kind, destparamN the target at level N.
-- POINT: points to score; CONTINUE_WIN: games to play; TIMEATTACK: minutes a game; WINS_IN_A_ROW: wins in a row.
CREATE TABLE mission (id INTEGER PRIMARY KEY, destparam1 INTEGER, destparam2 INTEGER, destparam3 INTEGER, destparam4 INTEGER, destparam5 INTEGER, destparam6 INTEGER);
INSERT INTO mission VALUES (0, 1000, 1500, 2000, 2500, 3000, 3500);
INSERT INTO mission VALUES (1, 3, 3, 4, 4, 5, 5);
INSERT INTO mission VALUES (2, 10, 9, 8, 7, 6, 5);
INSERT INTO mission VALUES (3, 2, 2, 3, 3, 4, 4);

CREATE TABLE message (id INTEGER PRIMARY KEY, text TEXT);
INSERT INTO message VALUES (3, 'Please check your network connection and try again.');
INSERT INTO message VALUES (30, 'Start a new game in {0}-card draw mode?');
INSERT INTO message VALUES (44, 'Notice');
INSERT INTO message VALUES (91, 'No video ad is available right now. Please try again later.');
INSERT INTO message VALUES (97, 'Score {0:#,##0} points');
INSERT INTO message VALUES (98, 'Play {0} games');
INSERT INTO message VALUES (99, 'Win {1} games within {0} minutes each');
INSERT INTO message VALUES (100, 'Win {0} games in a row');
INSERT INTO message VALUES (101, 'Daily mission reward');
INSERT INTO message VALUES (102, '{0} wins in a row!');

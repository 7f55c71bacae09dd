-- The invaders' design table: one row per invader prefab, abilities 1 crouch, 2 resurrection, 3 speedy, 4 warp, 5 split.
CREATE TABLE [base table$] ([Code] REAL, [World] REAL, [Kind] REAL, [Exp] REAL, [Price] REAL, [Speed] REAL, [Health] REAL, [AI1] REAL, [AI2] REAL, [AI3] REAL, [AI4] REAL, [AI5] REAL, [Drop] REAL);
INSERT INTO [base table$] VALUES (1, 1, 0, 5, 10, 1.5, 60, 0, 0, 0, 0, 0, 1000);
INSERT INTO [base table$] VALUES (2, 1, 0, 8, 20, 1.0, 120, 1, 0, 0, 0, 0, 1000);
INSERT INTO [base table$] VALUES (3, 1, 0, 8, 15, 1.2, 100, 2, 0, 0, 0, 0, 1500);
INSERT INTO [base table$] VALUES (4, 2, 0, 10, 15, 1.2, 150, 3, 0, 0, 0, 0, 1500);
INSERT INTO [base table$] VALUES (5, 2, 0, 10, 15, 1.2, 150, 4, 0, 0, 0, 0, 2000);
INSERT INTO [base table$] VALUES (6, 3, 0, 12, 25, 1.0, 200, 5, 0, 0, 0, 0, 2000);
INSERT INTO [base table$] VALUES (7, 3, 0, 20, 50, 0.8, 400, 1, 3, 0, 0, 0, 3000);

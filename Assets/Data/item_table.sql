-- The items' design table.
CREATE TABLE [Item$] ([Key] REAL, [Price] REAL, [Min] REAL, [Max] REAL, [Chance] REAL);
INSERT INTO [Item$] VALUES (1101, 1000, 4, 7, 5);
INSERT INTO [Item$] VALUES (1201, 1500, 6, 10, 4);
INSERT INTO [Item$] VALUES (2101, 800, 0, 0, 10);
INSERT INTO [Item$] VALUES (3101, 1000, 0, 0, 0);

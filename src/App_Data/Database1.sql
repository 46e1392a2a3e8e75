CREATE TABLE Users (Id INTEGER PRIMARY KEY AUTOINCREMENT, Username TEXT, Password TEXT, Roll TEXT);
CREATE TABLE Public_Profile (Id INTEGER PRIMARY KEY AUTOINCREMENT, User_ID int NOT NULL, Username TEXT, FName TEXT, LName TEXT, Password TEXT, Email TEXT, Membership TEXT, CreationDate TEXT, Address TEXT, Country TEXT, PostalCode TEXT, Contact TEXT, Roll TEXT);
CREATE TABLE Business_Profile (Id INTEGER PRIMARY KEY AUTOINCREMENT, User_ID int NOT NULL, Username TEXT, FName TEXT, LName TEXT, Password TEXT, Email TEXT, Membership TEXT, CreationDate TEXT, Address TEXT, Country TEXT, PostalCode TEXT, Contact TEXT, Roll TEXT, Org_Name TEXT, PaymentMethod TEXT, AccountNo TEXT, AccountHolder TEXT, CardNo TEXT, NameOnCard TEXT, ExpirationDate TEXT);
CREATE TABLE Advertisements (Id INTEGER PRIMARY KEY AUTOINCREMENT);
CREATE TABLE Parent_Category (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE Sub_Category (Id INTEGER PRIMARY KEY AUTOINCREMENT, SubName TEXT, Parent_Category_ID int NOT NULL);

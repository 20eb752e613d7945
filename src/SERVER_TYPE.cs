// SERVER_TYPE is declared in ServerWebRequestFunctions; this alias lets the classes that do not
// derive from it name it unqualified.
global using SERVER_TYPE = ServerWebRequestFunctions.SERVER_TYPE;

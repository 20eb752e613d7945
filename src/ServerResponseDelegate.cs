// ServerResponseDelegate is declared in ServerWebRequestFunctions beside the two factory
// delegates; this alias lets the classes that do not derive from it name it unqualified.
global using ServerResponseDelegate = ServerWebRequestFunctions.ServerResponseDelegate;

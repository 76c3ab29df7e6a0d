// The security service's XML reader stands in 149_AlnoLix (Torvodex.Dorveren.Security.XmlLoader, compiled here as
// shared source); it takes this client's MoveAsChildDelegate.
global using MoveAsChildDelegate = Torvodex.Dorveren.SsoProvider2.MoveAsChildDelegate;

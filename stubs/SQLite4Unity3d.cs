// Stand-in for the SQLite4Unity3d plug-in's namespace. The plug-in's classes come from the served
// package sqlite-net-pcl (namespace SQLite, imported for every file by Assembly-CSharp.csproj).
namespace SQLite4Unity3d { }

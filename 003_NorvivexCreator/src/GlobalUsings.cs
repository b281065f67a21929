// The designer logs through the ApplicationLog that 004_DalneDex/src/Logging/ApplicationLog.cs
// declares (linked into the build), so its namespace is brought to every file here.
global using DalneDex.Logging;

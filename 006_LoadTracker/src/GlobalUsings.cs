// Namespaces the main files use without a using line (the .2 files carry their own).
global using System.Diagnostics;
global using System.Runtime.InteropServices;
global using System.Text;

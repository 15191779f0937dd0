@{
    RootModule = 'JalbeVio.dll'
    ModuleVersion = '2.0.0.0'
    GUID = '818075b3-6051-42ed-ae3d-239fbfa01c45'
    Description = 'Cmdlets to manipulate the iLO web server and its embedded logical functions.'
    PowerShellVersion = '7.6'
    CompatiblePSEditions = @('Core')
    CmdletsToExport = '*'
    FunctionsToExport = @()
    VariablesToExport = @()
    AliasesToExport = @()
}

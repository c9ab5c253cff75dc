// 007 writes 003's namespaces by their last part (MappingAppData.X, UtilityTool.X) under `using AppDataMapToRevit;`.
global using MappingAppData = AppDataMapToRevit.MappingAppData;
global using UtilityTool = AppDataMapToRevit.UtilityTool;

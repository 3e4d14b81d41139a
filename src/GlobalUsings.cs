global using Furion;
global using Furion.DynamicApiController;
global using Furion.SpecificationDocument;
global using Microsoft.AspNetCore.Authorization;
global using Microsoft.AspNetCore.Mvc;

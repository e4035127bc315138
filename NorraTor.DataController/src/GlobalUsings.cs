global using customerReportService = NorraTor.DDL.customerReportService;
